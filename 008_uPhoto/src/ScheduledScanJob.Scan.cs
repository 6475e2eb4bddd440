/*
 * Finds files in the tracked folders whose detected format is not Other and that the library holds
 * no picture for at that path, and queues them all as one ImportTaskMini on importScope. Nothing
 * happens unless the database is loaded and tracking is on. RunScan keeps scans from overlapping
 * through isRunning and isPending, set under a lock on importScope. Start and Stop switch
 * importScope and the schedule together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.FileImporter;
using Calretec.Models;
using GraphicProcessor;
using GraphicProcessor.Commands;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.IO;
using uCoreServices.Jobs;
using uCoreServices.Logger;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

internal sealed partial class ScheduledScanJob
{
  /// <summary>Minutes between two scans of the watched folders.</summary>
  private const int Interval = 15;

  /// <summary>
  /// Looks through the watched folders for photos the library does not hold yet and queues them
  /// for import. A scan that comes while one is running waits and runs after it once.
  /// </summary>
  private void RunScan()
  {
    lock (importScope)
    {
      if (isRunning)
      {
        // Leaves the request to the running scan, whose loop checks isPending after its pass.
        isPending = true;
        return;
      }
      isRunning = true;
    }
    try
    {
      do
      {
        // Cleared before the pass, so only a request that comes during it brings another pass.
        isPending = false;
        ScanOnce();
      }
      while (isPending && !ImportScopeMini.GlobalAbort);
    }
    finally
    {
      // Reset in finally, so a scan that throws still lets the next one run.
      lock (importScope)
        isRunning = false;
    }
  }

  private void ScanOnce()
  {
    if (!DB.IsLoaded || uCoreServices.Settings.ProjectSettings?.TrackingFolders == null || !uCoreServices.Settings.ProjectSettings.TrackingFolders.DoTracking)
      return;
    var newFiles = new List<string>();
    foreach (Settings_Tracking_Folder folder in uCoreServices.Settings.ProjectSettings.TrackingFolders.TrackedFolders.ToList())
    {
      if (folder.TrackOption == TrackingFolder_Option.DoNotTrack || !FileSystem.IsDirectoryExists(folder.Path))
        continue;
      try
      {
        foreach (FileInfoExt file in FileSystem.EnumerateFilesFlat(new DirectoryInfoExt(folder.Path), true))
        {
          if (FileSystem.FastDetectFileFormat(file) == uCoreServices.Enumerations.BinaryFormat.Other)
            continue;
          using (new DBSessionRead(DBInstance))
          {
            if (DBInstance.Executor.GetPictureFileByPath(file.FullName) != null)
              continue;
          }
          newFiles.Add(file.FullName);
        }
      }
      catch (Exception ex)
      {
        // A failing folder is logged and the scan goes on; files found there before the failure
        // are still queued.
        Logger.Append(ex.ToString());
      }
    }
    if (newFiles.Count > 0)
      importScope.Enqueue(new ImportTaskMini { Input_Files = newFiles, Scope = importScope });
  }

  internal void Start()
  {
    importScope.Start();
    schedule.Start();
  }

  internal void Stop()
  {
    importScope.Stop();
    schedule.Stop();
  }
}
