internal sealed partial class ImportInteractionProxy : global::Calretec.BusinessLogic.Import.IImportInteraction
{
    /// <summary>
    /// The wrapped interaction that each call is passed on to; ShouldImportFile records a file only
    /// after this accepts it.
    /// </summary>
    private global::Calretec.BusinessLogic.Import.IImportInteraction inner;

    private readonly global::System.Collections.Concurrent.ConcurrentDictionary<string, global::uStorage.Data.PictureFile> acceptedFiles;

    public ImportInteractionProxy(global::Calretec.BusinessLogic.Import.IImportInteraction? interactionProvider)
    {
        this.inner = interactionProvider!;
        // Keys compare ignoring case, so two paths differing only in letter case share one entry.
        acceptedFiles = new global::System.Collections.Concurrent.ConcurrentDictionary<string, global::uStorage.Data.PictureFile>(global::System.StringComparer.OrdinalIgnoreCase);
    }

    public bool ConfirmStart(global::Calretec.BusinessLogic.Import.Job_Import obj, global::System.Collections.Generic.List<global::uCoreServices.FAL.FileInfoExt> filesToImport, string destinationFolder)
    {
        return inner.ConfirmStart(obj, filesToImport, destinationFolder);
    }

    public bool ShouldImportFile(global::uStorage.Data.PictureFile pictureFile, bool IsNewFile)
    {
        // A file the wrapped interaction rejects gets false here and never enters the map.
        if (!inner.ShouldImportFile(pictureFile, IsNewFile))
        {
            return false;
        }
        // Keyed by the full path the database executor gives for the file; a repeated path
        // replaces the earlier entry.
        FilesMap()[global::uStorage.DB.DBInstance.Executor.Pic_FullFilePath(pictureFile)] = pictureFile;
        return true;
    }

    /// <summary>
    /// The files accepted so far, keyed by full file path.
    /// </summary>
    internal global::System.Collections.Concurrent.ConcurrentDictionary<string, global::uStorage.Data.PictureFile> FilesMap()
    {
        // Returns the live map itself, so callers see files accepted later.
        return acceptedFiles;
    }

    public void Finished(global::Calretec.BusinessLogic.Import.Job_Import obj)
    {
        inner.Finished(obj);
    }
}
