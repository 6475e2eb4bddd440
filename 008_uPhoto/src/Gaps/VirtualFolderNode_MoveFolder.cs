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

// A part the first commit does not hold, written from its callers and the fields it keeps.

namespace uStorage.Command
{
  /// <summary>
  /// Records in the library that a folder was moved on disk into another folder: every path at
  /// or under the source folder now lies under the target, and the folder tree is rebuilt.
  /// </summary>
  public class VirtualFolderNode_MoveFolder : BaseCommand
  {
    public VirtualFolderNode_MoveFolder(VirtualFolderNode source, VirtualFolderNode target) : base(null)
    {
      InputParam = new List<object>
      {
        ((FirstPath)source.Object).ObjID,
        ((FirstPath)target.Object).ObjID,
        source.GetNestedPaths().Select(p => p.ObjID).ToList()
      };
    }

    internal override void Exec()
    {
      var source = (FirstPath)Executor.Obj((int)InputParam[0]);
      var target = (FirstPath)Executor.Obj((int)InputParam[1]);
      string from = source.Path.TrimEnd('\\', '/');
      string to = Path.Combine(target.Path, Path.GetFileName(from));
      foreach (int id in (List<int>)InputParam[2])
      {
        var path = (FirstPath)Executor.Obj(id);
        Executor.UpdateFirstPath(path, to + path.Path.Substring(from.Length));
      }
      Executor.Folders_BuildList();
    }
  }
}
