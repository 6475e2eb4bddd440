using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using GraphicProcessor.GDI;
using uCoreServices.TreeView;
using uStorage.Data;
using Windows.Graphics.Imaging;
using static uStorage.DB;

// The members of CoverCache its other half calls: starting the UI-thread drain, the batched
// folder cover query, and the reads of one cover.
internal sealed partial class CoverCache
{
    /// <summary>Starts one drain of the finished covers on the UI thread unless one is running.</summary>
    private void TryStartSharedDrain()
    {
        _dispatcherQueue ??= Microsoft.UI.Dispatching.DispatcherQueue.GetForCurrentThread();
        if (_dispatcherQueue == null || Interlocked.CompareExchange(ref _workerCount, 1, 0) != 0)
        {
            return;
        }

        if (!_dispatcherQueue.TryEnqueue(ReadCoverDispatcherLoop))
        {
            Interlocked.Exchange(ref _workerCount, 0);
        }
    }

    /// <summary>
    /// The cover file ids of the folder's batch: folders asked for close together join one batch
    /// and are resolved by one query (QueryCoverFilesAsync).
    /// </summary>
    private Task<Dictionary<int, int>> GetCoverIds(FirstPath folder)
    {
        lock (_folderStateLock)
        {
            FolderState state = _folderState ??= new FolderState();
            state.Folders[folder.ObjID] = folder;
            return state.CoverFilesTask ??= QueryCoverFilesAsync(state);
        }
    }

    private sealed partial class CoverLookup
    {
        /// <summary>The stored thumbnail of the cover file, as a bitmap the view can show; null when there is none.</summary>
        public SoftwareBitmap? LoadCoverBitmap()
        {
            using Stream? stream = DBInstance.Executor.Thumbnails_FileGet(ObjectId);
            if (stream == null)
            {
                return null;
            }

            System.Windows.Media.Imaging.BitmapFrame frame = System.Windows.Media.Imaging.BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames[0];
            return GDITools.ConvertBitmapSourceToSoftwareBitmap(frame);
        }

        /// <summary>The tree node's own thumbnail; null when it has none.</summary>
        public BitmapSource? LoadThumbnail()
        {
            if (Key.TreeNode is not ITreeNodeWithBitmap node)
            {
                return null;
            }

            using System.Drawing.Bitmap? bitmap = node.GetThumbnail();
            return bitmap == null ? null : GDITools.WPFFromBitmap(bitmap);
        }
    }
}
