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

internal sealed partial class DialogClosures
{
  /// <summary>
  /// After a photo's file changed on disk (rotated), its thumbnail and metadata in the library are
  /// made again from the file and the thumbnails are redrawn.
  /// </summary>
  internal static void UpdateThumbnail(PictureFile picture)
  {
    FileInfoExt file = new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(picture));
    var result = DBToBusinessLogic.RecreateThumbnailAndMetadata(file);
    if (result != null)
      DBInstance.ExecCommand(new PictureFile_RecreateThumbAndMetadata(picture, file, result));
    Messages.Instance.Publish(new ThumbnailsViewRefresh());
  }
}
