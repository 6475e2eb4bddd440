/*
 * Runs each library read delegate, or the root-folder lookup, inside a read session on the open
 * database, so callers get the result without opening a session themselves. The overloads differ
 * only in the delegate type and the argument passed to it, and each returns what the delegate
 * gives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;
using static uPhoto.TR;

/// <summary>Runs the library's read delegates inside a read session.</summary>
internal static class PictureGroupingHelpers
{
  internal static List<PictureFile> Execute(PictureFileLoader loader, PictureFileParent parent)
  {
    // The delegate runs inside the session, which is disposed on return or if the delegate throws.
    using (new DBSessionRead(DBInstance))
      return loader(parent);
  }

  internal static List<PictureFile> Execute(SmartAlbumPictureLoader loader, SmartAlbum album)
  {
    using (new DBSessionRead(DBInstance))
      return loader(album);
  }

  internal static DbBase Execute(DbBaseFactory factory, int id)
  {
    using (new DBSessionRead(DBInstance))
      return factory(id);
  }

  internal static List<PictureFile> Execute(PictureFilesProvider provider)
  {
    using (new DBSessionRead(DBInstance))
      return provider();
  }

  internal static List<DbPhysical> ExecuteRead(PhysicalItemsProvider provider)
  {
    using (new DBSessionRead(DBInstance))
      return provider();
  }

  /// <summary>The library's top folder, where albums go when no folder is chosen.</summary>
  internal static Folder GetDefaultFolder()
  {
    // The root folder is read inside a session as well.
    using (new DBSessionRead(DBInstance))
      return DBInstance.Executor.RootFolder;
  }
}
