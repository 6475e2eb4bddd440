using System;
using System.Collections.Generic;
using System.Drawing;

// Pieces the memory-card browser (ucMCBrowser, ucMCFileViewer) uses.

namespace uCoreServices.FAL
{
    /// <summary>
    /// Orders the files of a memory card by the time they were taken (their creation time), the
    /// order the browser's month groups show them in (ucMCFileViewer.ImageItem.CompareTo).
    /// </summary>
    public sealed class FileInfoExtDateComparer : IComparer<FileInfoExt>
    {
        public int Compare(FileInfoExt x, FileInfoExt y)
        {
            return DateTime.Compare(x.CreationTime, y.CreationTime);
        }
    }
}

namespace uPhoto
{
    public partial class TR
    {
        public partial class MCBrowser
        {
            /// <summary>The day the shown photos were taken ({0}).</summary>
            public static string Photos_taken => TR.Translate("MCBrowser.Photos_taken", "MCBrowser.Photos_taken");

            /// <summary>The first ({0}) and last ({1}) day the shown photos were taken.</summary>
            public static string Photos_taken_period => TR.Translate("MCBrowser.Photos_taken_period", "MCBrowser.Photos_taken_period");

            /// <summary>How many photos ({0}) are in the library already, with is/are_imported_already ({1}).</summary>
            public static string __already_imported => TR.Translate("MCBrowser.__already_imported", "MCBrowser.__already_imported");
        }
    }
}

namespace Calretec.Customed.Properties
{
    internal static class Resources
    {
        /// <summary>The film mark drawn on a video's thumbnail.</summary>
        internal static Bitmap icon_movie => ImageResources.Get("icon_movie");
    }
}

internal sealed partial class NavigationSubscriber
{
    /// <summary>
    /// The memory card screen asks for an import with ImportRequestRegular: it runs as an import
    /// job; a request made with no dialog of its own (HasNoUI, the files chosen already) is not
    /// confirmed again.
    /// </summary>
    private static readonly IDisposable importRequests = Calretec.BusinessLogic.Messages.Instance.Observe<Calretec.BusinessLogic.ImportRequestRegular>()
        .Subscribe(message => uCoreServices.Jobs.JobManager.Instance.Start(
            new Calretec.BusinessLogic.Import.Job_Import(message.Request, ImportInteraction.Instance, !message.Request.HasNoUI)));
}
