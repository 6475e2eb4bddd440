using uCoreServices.FAL;
using uStorage.Data;

namespace Calretec.BusinessLogic.Import
{
    /// <summary>
    /// Bridges the import job with the host application's dialogs and
    /// state.
    /// </summary>
    public interface IImportInteraction
    {
        /// <summary>
        /// Ask the user to confirm the import.
        /// </summary>
        bool ConfirmStart(Job_Import job, System.Collections.Generic.List<FileInfoExt> files, string localPhotoStorePath);

        /// <summary>
        /// Ask the user whether the file should be imported.
        /// <paramref name="doCopy"/> is true when files are being copied,
        /// false when moved.
        /// </summary>
        bool ShouldImportFile(PictureFile file, bool doCopy);

        /// <summary>
        /// The job is finished; tear down whatever is still attached to it.
        /// </summary>
        void Finished(Job_Import job);
    }

    /// <summary>
    /// None is the zero value, so an unset phase field reads as None. RollingBack sits between
    /// Importing and Done, so code that compares phases by value depends on this order.
    /// </summary>
    public enum ImportPhase
    {
        None,
        Collecting,
        AwaitingConfirmation,
        Importing,
        RollingBack,
        Done
    }
}
