/*
 * Rotates a batch of picture files in one shared job. For each item it queues a rotate command on
 * the file, updates the stored write time, publishes a file-updated message and refreshes the
 * thumbnail. It also records the event that owns each file. When the job finishes, each recorded
 * event gets a single forced thumbnail update.
 */
using GraphicProcessor;
using GraphicProcessor.Commands;
using Calretec.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices;
using uCoreServices.IO;
using uCoreServices.Interfaces;
using uCoreServices.Jobs;
using uPhoto;
using uStorage;
using uStorage.Command;
using uStorage.Data;

internal sealed class RotatePhotosJob : ItemsJob<PictureFile>
{
    internal System.Windows.Media.Imaging.Rotation Direction;

    /// <summary>
    /// Holds each owning event at most once; ProcessItem locks it around the Contains check and the
    /// Add.
    /// </summary>
    private readonly List<Event> updatedEvents = new List<Event>();

    public override string ClassName()
    {
        return "ItemsJobRotatePictureFile";
    }

    public override JobLevel Level
    {
        get
        {
            return JobLevel.Shared;
        }
    }

    protected override string WaitingName
    {
        get
        {
            return TR.Jobs.Rotate_photos;
        }
    }

    protected override bool OnStarting()
    {
        this.msName = TR.Jobs.Rotating_photos;
        return true;
    }

    protected override void ProcessItem(PictureFile pictureFile)
    {
        string filePath = DB.DBInstance.Executor.Pic_FullFilePath(pictureFile);
        // A file that is gone from disk is skipped with no database change or message.
        if (!FileSystem.IsFileExists(filePath))
        {
            return;
        }
        GraphicCmd_RotateFile graphicCmd_RotateFile = new GraphicCmd_RotateFile();
        GraphicCmd_RotateFile.InputParams input = new GraphicCmd_RotateFile.InputParams
        {
            FilePath = filePath,
            RotationDirection = this.Direction
        };
        graphicCmd_RotateFile.Input = input;
        GraficCmdManager.PutCMD(graphicCmd_RotateFile);
        DB.DBInstance.ExecCommand(new PictureFile_RefreshLastWriteTime(pictureFile));
        Messages.Instance.Publish(new DataFlowFileUpdated(pictureFile));
        DialogClosures.UpdateThumbnail(pictureFile);
        using (new DBSessionRead(DB.DBInstance))
        {
            // The event lookup runs inside a read session on the same database instance.
            Event @event = DB.DBInstance.Executor.EventSet_GetEventOfFile(pictureFile);
            if (@event != null)
            {
                lock (this.updatedEvents)
                {
                    // Deduplication means ten photos from one event yield one entry, and so one
                    // thumbnail update at finish.
                    if (!this.updatedEvents.Contains(@event))
                    {
                        this.updatedEvents.Add(@event);
                    }
                }
            }
        }
    }

    protected override void OnFinishing()
    {
        foreach (Event @event in this.updatedEvents)
        {
            DB.DBInstance.ExecCommand(new Event_ForceUpdateThumbnail(@event));
        }
    }
}
