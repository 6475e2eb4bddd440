/*
 * Changes the stored creation time of each queued picture file. The time is either shifted by a
 * fixed span or set to one shared value. Files that exist on disk then get the date written into
 * their image metadata, and optionally into the filesystem creation date, and a file-updated
 * message is published. Parent Events of the processed files are collected along the way. Once the
 * loop ends, their dates are recalculated and the storage cache is reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices;
using uStorage;
using uStorage.Data;
using static uStorage.DB;
using uStorage.Command;
using GraphicProcessor;
using Calretec.BusinessLogic;

namespace uPhoto.Jobs
{
    public class Job_AdjustDateTime : FilesProcessingJob
    {
        public Job_AdjustDateTime() : base() { }
        
        /// <summary>
        /// The span added to each file's creation time when DoShift is true. For example, 10:00
        /// with a span of -2 hours becomes 08:00. When DoShift is false, dtAllFilesDateTime is used
        /// instead.
        /// </summary>
        internal TimeSpan iShiftTime;
        internal DateTime dtAllFilesDateTime;
        internal bool bWriteToFile;
        internal bool DoShift;

        public override string ClassName()
        {
            return "Job_AdjustDateTime";
        }

        /// <summary>
        /// Parent events gathered during Start, each added once, whose dates are recalculated after
        /// the loop.
        /// </summary>
        List<Event> Events = new List<Event>();

        public override void Start()
        {
            WaitForTurn(TR.Jobs.Shift_time_of_photos);

            mbIsRunning = true;
            msName = TR.Jobs.Shifting_time_of_photos;
            JobSize = mFiles.Count;

            PictureFile file;

            // The parent map for all queued files is read in one call, inside a read session,
            // before the queue is drained.
            Dictionary<int, HashSet<int>> bulkParents;
            using (new DBSessionRead(uStorage.DB.DBInstance))
                bulkParents = DBInstance.Executor.PictureFiles_BulkParentsMap(mFiles.ToList());

            // The loop exits early when a stop is requested, leaving the remaining files in the
            // queue. Events collected up to that point are still recalculated.
            while (!ShouldStop() && mFiles.Count > 0)
            {
                file = mFiles.Dequeue();
                string filepath = uStorage.DB.DBInstance.Executor.Pic_FullFilePath(file);

                if (DoShift == true)
                {
                    DBInstance.ExecCommand(new PictureFile_SetCreationTime(file, file.CreationTime.Add(iShiftTime)));
                }
                else
                {
                    DBInstance.ExecCommand(new PictureFile_SetCreationTime(file, dtAllFilesDateTime));
                }

                // The database time is changed even for files missing on disk, but metadata, file
                // dates, notifications and parent lookup are done only for files that exist.
                if (uCoreServices.IO.FileSystem.IsFileExists(filepath))
                {
                    GraficCmdManager.PutCMD(new GraphicCmd_WriteDate()
                    {
                        Input = new GraphicCmd_WriteDate.InputParams()
                        {
                            FilePath = uStorage.DB.DBInstance.Executor.Pic_FullFilePath(file),
                            Metadata = file.MetaDataArray
                        }
                    });

                    if (bWriteToFile == true)
                    {
                        // A failure to set the filesystem date is only logged, so the other steps
                        // for this file still run.
                        try
                        {
                            uCoreServices.IO.FileSystem.SetFileCreationDate(file.CreationTime, uStorage.DB.DBInstance.Executor.Pic_FullFilePath(file));
                        }
                        catch (System.Exception ex)
                        {
                            uCoreServices.Logger.Logger.Append(ex.Message);
                        }
                    }

                    // This runs after the writes above, so the stored last-write time reflects the
                    // changes just made to the file.
                    DBInstance.ExecCommand(new PictureFile_RefreshLastWriteTime(file));

                    Messages.Instance.Publish(new DataFlowFileUpdated(file));
                    
                    if (bulkParents.ContainsKey(file.ObjID))
                    {
                        foreach (var parentID in bulkParents[file.ObjID])
                        {
                            using (new DBSessionRead(uStorage.DB.DBInstance))
                            {
                                var dbobj = DBInstance.Executor.ObjectNullable(parentID);
                                if (dbobj is Event && !Events.Contains(dbobj as Event))
                                    Events.Add(dbobj as Event);
                            }
                        }
                    }
                }
                // Progress advances once for every dequeued file, whether or not it exists on
                // disk.
                UpdateWithArgs(JobProgress + 1, file);

            }

            // Przelicz daty inwentarzy
            foreach (var ev in Events)
            {
                DBInstance.ExecCommand(new Event_RecalcDates(ev));
            }
            DBInstance.Executor.ResetCache();
            IsAlive = false;
        }
    }
}
