/*
 * Imports photos listed in a WLPG database. The database is loaded with the job's cancellation
 * token. A cancellation, a load exception or a null result each cancel the job and return.
 * Otherwise the database's file paths become request elements, and the base import handles them.
 * The phase is set to Done in every case.
 */
using System;
using Calretec.BusinessLogic.Import;
using uCoreServices;
using uCoreServices.Logger;
using uPhoto;

namespace Calretec.BusinessLogic.Import;

public class Job_WlpgImport : Job_Import
{
  public Job_WlpgImport(IImportInteraction interaction, bool runNow) : base(new ImportRequest(), interaction, runNow)
  {
  }

  public override string ClassName() => nameof(Job_WlpgImport);

  protected override void Execute()
  {
    WlpgDatabase? wpa = null;

    try
    {
      SetPhase(ImportPhase.Collecting, TR.Jobs.Searching_photos);

      try
      {
        // A cancellation is caught before the general handler, so it cancels the job without being
        // logged as an error.
        wpa = WlpgDatabase.Load(CancellationToken);
      }
      catch (OperationCanceledException)
      {
        RequestStop(uCoreServices.Jobs.StopMode.Cancel);
        return;
      }
      catch (Exception ex)
      {
        Logger.Append($"WindowsPhotosAppImporter: Exception loading the db{ex}");
        RequestStop(uCoreServices.Jobs.StopMode.Cancel);
        return;
      }

      if (wpa == null)
      {
        Logger.Append("WindowsPhotosAppImporter: No database found at the specified path.");
        RequestStop(uCoreServices.Jobs.StopMode.Cancel);
        return;
      }
      Logger.Append($"""
                      WindowsPhotosAppImporter: Loaded database with {wpa.Files.Count} pictures of {wpa.DatabasePath}
                      """);
      Request.ElementsInDirectory.AddRange(ImportRequest.FromPaths(wpa.Files).ElementsInDirectory);
      base.Execute();
    }
    finally
    {
      SetPhase(ImportPhase.Done, null);
    }
  }
}
