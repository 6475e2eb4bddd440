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

internal sealed partial class PictureGroupingJob
{
  /// <summary>
  /// Writes the job's metadata fields of one photo back into its file (GraphicCmd_WriteMetadata,
  /// or the command ItemCommandFactory makes), then records the file's new write time so the
  /// change is not taken for an outside edit.
  /// </summary>
  private void ProcessPicture(PictureFile item)
  {
    if (ItemFilter != null && !ItemFilter(item))
      return;
    string path = DBInstance.Executor.Pic_FullFilePath(item);
    if (!FileSystem.IsFileExists(path))
      return;
    CommandBase command = ItemCommandFactory?.Invoke(item) ?? new GraphicCmd_WriteMetadata
    {
      FilePath = path,
      Metadata = item.MetaDataArray,
      Fields = fields
    };
    GraficCmdManager.PutCMD(command);
    if (command.Exception == null && command.Result == ResultCode.Succesfull)
      DBInstance.ExecCommand(new PictureFile_RefreshLastWriteTime(item));
    ItemProcessed?.Invoke(item);
  }
}
