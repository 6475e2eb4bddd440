using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Calretec.Models;
using Calretec.ViewModels;
using uCoreServices.Interfaces;
using uPhoto.Controls;

// Helpers the single-image viewer (uPhoto.Controls.OrthoViewGL) calls.

/// <summary>The viewer's file commands.</summary>
internal static class FileOperations
{
    /// <summary>
    /// The viewer's Delete key: the shown file goes to the trash (from the trash itself it is
    /// deleted for real, as the shell's trash action does).
    /// </summary>
    internal static void DeleteFiles(List<IThumbObject> items, System.Windows.Forms.Keys modifiers)
    {
        ApplicationModel.CurrentModel.ImportModel.MoveToTrash(items);
    }
}

/// <summary>Thumbnail images of the viewer.</summary>
internal static class ImageViewUtils
{
    /// <summary>
    /// Loads the thumbnail's stored image at the given size when it has none yet (load) and sets
    /// how it is drawn from the view's flags (paint).
    /// </summary>
    internal static void LoadThumbImageItem(DrawFlags flags, int size, ThumbInfo thumb, bool paint, bool load = true)
    {
        if (load && thumb.glImage == null && thumb.DBObject != null)
        {
            Bitmap bitmap = new ThumbnailLoader().Load(thumb.DBObject, size, flags.SquareMode);
            if (bitmap != null)
                thumb.ChangeGLImage(bitmap);
        }
        if (paint)
            ThumbPainter.DrawGroupGD(flags, size, thumb, false);
    }
}

/// <summary>The slideshow windows (SlideShowHost) of the main window.</summary>
internal static class SlideshowHost
{
    /// <summary>The slideshow stops: its windows close.</summary>
    internal static void SlideshowEnd()
    {
        SlideShowWindowState state = ApplicationModel.CurrentModel?.WindowLayoutState;
        if (state == null)
            return;
        state.IsPlaying = false;
        state.FirstHost?.Close();
        state.SecondHost?.Close();
        state.FirstHost = null;
        state.SecondHost = null;
    }
}

namespace Calretec.Models
{
    public partial class ApplicationModel
    {
        /// <summary>The background thumbnail work, paused while the viewer loads a new image.</summary>
        internal ThumbnailWorkerState ThumbnailWorker { get; } = new ThumbnailWorkerState();
    }

    internal sealed class ThumbnailWorkerState
    {
        /// <summary>Set: the work runs; reset: it waits.</summary>
        internal readonly ManualResetEvent PauseEvent = new ManualResetEvent(true);
    }
}
