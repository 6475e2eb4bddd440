/*
 * Answers the importer's per-file question of whether a picture should be imported, and forwards
 * start confirmation and completion to ImportActions. Images with either side below the
 * small-image threshold follow Import_SkipSmallImages. Other files are imported at once when the
 * duplicate setting is Import; otherwise FileImporter is asked whether the file was already
 * copied. For an already copied file with the duplicate setting still undecided, a dialog asks the
 * user under a shared lock and writes the answer back to the setting.
 */
using Calretec.BusinessLogic.Import;
using System;
using System.Collections.Generic;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.Logger;
using uPhoto;
using uStorage.Data;

internal sealed class ImportInteraction : IImportInteraction
{
    public static readonly ImportInteraction Instance = new ImportInteraction();

    /// <summary>
    /// Static, so parallel calls through the single Instance wait for one another before reading
    /// the setting or opening the dialog.
    /// </summary>
    private static readonly object syncLock = new object();

    public bool ConfirmStart(Job_Import uJob_Import, List<FileInfoExt> uList, string uFolderDestination)
        => ImportActions.ConfirmStart(uJob_Import, uList, uFolderDestination);

    public void Finished(Job_Import uJob_Import)
        => ImportActions.Finished(uJob_Import);

    public bool ShouldImportFile(PictureFile uFile, bool isCopyOperation)
    {
        if (Settings.ProjectSettings == null) Logger.Append(StringLookup.Get(1614618292));
        if (Settings.ProjectSettings.DB == null) Logger.Append(StringLookup.Get(1614618489));
        if (uFile == null) Logger.Append(StringLookup.Get(1614618568));
        if (uStorage.DB.DBInstance.Executor.Pic_FullFilePath(uFile) == null) Logger.Append(StringLookup.Get(1614618598));
        if (uFile.MetaDataArray == null) Logger.Append(StringLookup.Get(1614618537) + uStorage.DB.DBInstance.Executor.Pic_FullFilePath(uFile));
        // Either side counts: with a threshold of 100, a 2000x80 image is small. A setting value
        // outside the three cases falls through to the duplicate check.
        if (uFile.MetaDataArray != null && (uFile.MetaDataArray.Width < BasicConstant.Import_SmallImageTreshold || uFile.MetaDataArray.Height < BasicConstant.Import_SmallImageTreshold))
            switch (Settings.ProjectSettings.DB.Import_SkipSmallImages)
            {
                // NotSet is swapped for Import here, so the first small image is imported and
                // later ones never prompt.
                case Import_SkipSmallImages.NotSet:
                    Settings.ProjectSettings.DB.Import_SkipSmallImages = Import_SkipSmallImages.Import;
                    return true;
                case Import_SkipSmallImages.Import:
                    return true;
                case Import_SkipSmallImages.Skip:
                    return false;
            }
        // With Import set, the duplicate check is left out and every file is imported.
        if (Settings.ProjectSettings.DB.Import_SkipDuplicatesFromMemoryCard == Import_SkipDuplicatesFromMemoryCard.Import) return true;
        try
        {
            if (uFile.MetaDataArray == null || !FileImporter.Evaluate_IsFileHasBeenCopied(uFile, uFile.Name)) return true;
        }
        catch (Exception ex)
        {
            // The failure is logged with the file path, then rethrown unchanged so the caller
            // still receives the exception.
            Logger.Append(StringLookup.Get(1614617684) + uStorage.DB.DBInstance.Executor.Pic_FullFilePath(uFile));
            Logger.Append(ex.ToString());
            throw;
        }
        lock (syncLock)
        {
            // The setting is read again inside the lock, so a caller that waited while another
            // showed the dialog takes the stored answer.
            switch (Settings.ProjectSettings.DB.Import_SkipDuplicatesFromMemoryCard)
            {
                case Import_SkipDuplicatesFromMemoryCard.Skip:
                    return false;
                case Import_SkipDuplicatesFromMemoryCard.Import:
                    return true;
            }
            // ShowDialog blocks this call until the dialog closes, and the lock stays held
            // meanwhile.
            ImportConfirmDialog dialog = new ImportConfirmDialog();
            dialog.ShowDialog();
            // The answer is stored, so the dialog shows at most once while the setting stays at
            // neither Skip nor Import.
            Settings.ProjectSettings.DB.Import_SkipDuplicatesFromMemoryCard = (dialog.ShouldSkip() ? Import_SkipDuplicatesFromMemoryCard.Skip : Import_SkipDuplicatesFromMemoryCard.Import);
            return !dialog.ShouldSkip();
        }
    }
}
