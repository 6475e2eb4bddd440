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

namespace uPhoto.Jobs
{
  public abstract partial class FilesProcessingJob
  {
    /// <summary>The photos the job still has to process, in order.</summary>
    protected internal Queue<PictureFile> mFiles = new Queue<PictureFile>();

    internal void AddFiles(IEnumerable<PictureFile> files)
    {
      foreach (PictureFile file in files)
        mFiles.Enqueue(file);
    }
  }
}

/// <summary>
/// Declared by FilesProcessingJob for a field nothing reads or sets; its members are not known.
/// </summary>
internal sealed class pd
{
}
