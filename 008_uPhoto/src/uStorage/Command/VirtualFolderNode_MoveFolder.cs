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
        ((FirstPath)target.Object).ObjID
      };
    }

    internal override void Exec()
    {
      var source = (FirstPath)Executor.Obj((int)InputParam[0]);
      var target = (FirstPath)Executor.Obj((int)InputParam[1]);
      string from = source.Original.TrimEnd('\\', '/');
      string to = Path.Combine(target.Original, Path.GetFileName(from));
      // The folder itself and every folder under it, whether the tree shows them nested or not.
      List<FirstPath> moved = Executor.Folders_GetListSnapshot().FirstPaths
        .Where(p => p.ObjID == source.ObjID || p.Original.StartsWith(from + "\\", StringComparison.OrdinalIgnoreCase) || p.Original.StartsWith(from + "/", StringComparison.OrdinalIgnoreCase))
        .ToList();
      foreach (FirstPath path in moved)
        Executor.UpdateFirstPath(path, to + path.Original.Substring(from.Length));
      if (uCoreServices.Settings.ProjectSettings.TreePanel.LayoutNested)
        Executor.Folders_BuildTree(true);
      else
        Executor.Folders_BuildList(true);
    }
  }
}
