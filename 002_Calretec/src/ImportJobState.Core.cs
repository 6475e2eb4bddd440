using System;
using System.Collections.Generic;
using System.Linq;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

/// <summary>
/// What ImportJobState does besides holding the counts: the library as it was before the import,
/// the events made for the imported folders, the rollback of a cancelled import and its log.
/// </summary>
internal sealed partial class ImportJobState
{
    /// <summary>
    /// The copies made in the local photo store; a rollback deletes them.
    /// </summary>
    internal readonly System.Collections.Concurrent.ConcurrentBag<uCoreServices.FAL.FileInfoExt> copiedFiles = new();

    internal global::Calretec.BusinessLogic.Import.Job_Import Job => job;

    internal global::Calretec.BusinessLogic.Import.ImportRequest Request => request;

    internal global::Calretec.BusinessLogic.Import.ImportResult Result => result;

    internal global::Calretec.BusinessLogic.Import.IImportInteraction Interaction => interaction;

    /// <summary>
    /// Runs in a read session from the constructor: the files the library holds (not in the
    /// trash) before the import, and its events by their folder tag.
    /// </summary>
    private void ReadLibraryState()
    {
        knownPictures = DBInstance.Executor.GetPictureFiles_NotDeleted().ToHashSet();
        eventsByDrive = DBInstance.Executor.EventSet_EventTags();
    }

    /// <summary>
    /// Files are grouped into events by their folder (lower-cased). The first file of a folder
    /// makes the event, named after the folder (or the request's EventName), and adds it to the
    /// event set and to the last import; later files join the newest event of that folder. A new
    /// event's cover and dates come from its first file. Runs one file at a time.
    /// </summary>
    internal void AddToEvent(PictureFile pic, bool newFile, uCoreServices.FAL.FileInfoExt source)
    {
        lock (syncRoot)
        {
            Event ev;
            bool isNewEvent = false;
            var eventKey = source.DirectoryName.ToLower();
            if (!eventsByDrive.TryGetValue(eventKey, out var list))
            {
                isNewEvent = true;
                list = new List<Event>();
                eventsByDrive.Add(eventKey, list);
                var name = string.IsNullOrEmpty(request.EventName) ? System.IO.Path.GetFileName(source.DirectoryName) : request.EventName;
                ev = DBInstance.ExecCommand<Event>(new Event_CreateNew(name, eventKey));
                list.Add(ev);
                EventSet eventsSet;
                EventSet_LastImport lastImport;
                using (new DBSessionRead(DBInstance))
                {
                    eventsSet = DBInstance.Executor.EventsSet;
                    lastImport = DBInstance.Executor.LastImport;
                }
                DBInstance.ExecCommand(new Event_AddToSet(ev, eventsSet));
                DBInstance.ExecCommand(new Event_AddToSet(ev, lastImport));
                events.Add(ev);
            }
            else
            {
                ev = list.Last();
            }

            if (newFile)
                DBInstance.ExecCommand(new PictureFileParent_AttachPictureFile(ev, pic));
            else
                DBInstance.ExecCommand(new PictureFileParent_AddPictureFile(ev, pic));

            if (isNewEvent)
                DBInstance.Executor.Thumbnails_EventCoverAndDates(ev);
        }
    }

    /// <summary>
    /// Undoes a cancelled import: the new events go, the imported files lose their links and are
    /// deleted from the library with their memory-card records (files it held before stay), the
    /// indexes are repaired and the copies made in the local store are deleted.
    /// </summary>
    public void Rollback()
    {
        foreach (Event e in events)
        {
            DBInstance.ExecCommand(new EventSet_RemoveEvent(e));
        }

        var imported = importedFiles.Where(x => !knownPictures.Contains(x)).Distinct().ToList();
        foreach (var file in imported)
        {
            DBInstance.ExecCommand(new PictureFile_RemoveParents(file));
        }
        using (new DBSessionWrite(DBInstance))
        {
            DBInstance.Executor.DeleteFiles(imported);
        }
        removedCount = imported.Count;
        DBInstance.ExecCommand(new FixCorruptedIndexesCommand());
        DBInstance.Executor.ResetCache();

        // The local copies go last, once the library no longer names them; a locked one stays.
        foreach (var copy in copiedFiles)
        {
            try
            {
                System.IO.File.Delete(copy.FullName);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Writes the import's outcome to the log and into the job's ImportResult; the folder tree is
    /// rebuilt after an import that was kept.
    /// </summary>
    public void SaveEventLog(DateTime started, bool rolledBack)
    {
        isFinished = true;
        result.ImportedCount = rolledBack ? 0 : importedFiles.Count;
        var seconds = (DateTime.Now - started).TotalSeconds;
        // The status key, then the counts: found, imported, already in the library, skipped,
        // failed, events, seconds, rolled back.
        statusMessage = string.Join(" ", uPhoto.TR.Translate("ImportJobState.Status", "ImportJobState.Status"), totalCount, importedFiles.Count, duplicateCount, skippedCount, failedCount, events.Count, seconds.ToString("0.0"), rolledBack);
        messages.Add(statusMessage);
        uCoreServices.Logger.Logger.Append(statusMessage);

        if (!rolledBack && importedFiles.Count > 0)
        {
            DBInstance.ExecCommand(new RebuildFoldersTree(false, uCoreServices.Settings.ProjectSettings.TreePanel.LayoutNested));
            global::Calretec.BusinessLogic.Messages.Instance.Publish(new global::Calretec.BusinessLogic.FoldersTreeRebuilt());
        }
    }
}
