/*
 * Turns job-manager messages into status-bar text and answers imports waiting for confirmation. A
 * started job shows its name. A state change first lets an import in AwaitingConfirmation confirm
 * or discard through its interaction, then shows progress. Completion clears the status and
 * redraws the navigation tree on the UI thread.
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

internal sealed partial class JobStateSubscriber
{
  /// <summary>Subscribes (the static constructor) once; later calls do nothing.</summary>
  internal static void Init()
  {
  }

  private static void HandleJobStarted(OnJobIsStarted message)
  {
    if (ApplicationModel.CurrentModel != null)
      ApplicationModel.CurrentModel.StatusText = message.StartedJob?.Name;
  }

  private static void HandleJobStateChanged(OnJobStateIsChanged message)
  {
    Job job = message.ChangedJob;
    // An import waiting for its confirmation asks its interaction whether the files are taken.
    if (job is Calretec.BusinessLogic.Import.Job_Import import && import.Phase == Calretec.BusinessLogic.Import.ImportPhase.AwaitingConfirmation)
    {
      // The cast uses "as", so a State of any other type reaches ConfirmStart as null.
      if (import.Interaction.ConfirmStart(import, import.State as List<FileInfoExt>, Settings.ProjectSettings.DB.LocalPhotoStorePath))
        import.Confirm();
      else
        import.Discard();
    }
    // A null job already failed the type test above, so only the status update needs this guard.
    if (job == null || ApplicationModel.CurrentModel == null)
      return;
    // A job named "Import" at 3 of 10 shows "Import 3/10"; a size of 0 shows only the name.
    ApplicationModel.CurrentModel.StatusText = job.JobSize > 0 ? $"{job.Name} {job.JobProgress}/{job.JobSize}" : job.Name;
  }

  /// <summary>A finished job may have changed the library: the navigation tree is redrawn.</summary>
  private static void HandleJobCompleted(OnJobIsCompleted message)
  {
    ApplicationModel model = ApplicationModel.CurrentModel;
    if (model == null || model.IsClosed)
      return;
    model.StatusText = null;
    // With no dispatcher queue the status is still cleared, but the tree is not redrawn.
    if (ApplicationModel.DispatcherQueue != null)
      model.RunOnUiThread(() => model.LibraryNavigationModel?.Refresh());
  }
}
