/*
 * Imports a Picasa database and then rebuilds its albums in the library. Execute loads the
 * database and cancels the job if none is found. Otherwise it logs the counts, turns the
 * database's file list into request elements and lets the base import do the file work. If that
 * import is not rolled back, DoAlbumPostprocessing looks up each Picasa album's files in the
 * proxy's FilesMap and adds them to a matching or new album under the root folder. The phase is
 * set to Done on every exit path.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using uCoreServices;
using uCoreServices.Logger;
using uPhoto;
using uStorage;
using uStorage.Command;
using uStorage.Data;

namespace Calretec.BusinessLogic.Import;

public class Job_PicasaImport : Job_Import
{
  /// <summary>
  /// Kept so that album postprocessing can resolve the files imported by the base job through
  /// FilesMap.
  /// </summary>
  private readonly ImportInteractionProxy _pictureIndex;
  private PicasaDatabase? _picasa;

  /// <summary>
  /// Private so that one proxy instance is both handed to the base job and stored in the field.
  /// </summary>
  private Job_PicasaImport(ImportInteractionProxy pictureIndex, bool runNow) : base(new ImportRequest(), pictureIndex, runNow)
  {
    _pictureIndex = pictureIndex;
  }

  public Job_PicasaImport(IImportInteraction interaction, bool runNow) : this(new ImportInteractionProxy(interaction), runNow)
  {
  }


  public PicasaDatabase? Picasa => _picasa;

  private void SetPicasa(PicasaDatabase p)
  {
    _picasa = p;
  }

  public override string ClassName() => nameof(Job_PicasaImport);

  protected override void Execute()
  {
    PicasaDatabase? p = null;

    try
    {
      SetPhase(ImportPhase.Collecting, TR.Jobs.Searching_photos);
      p = PicasaDatabase.Load();

      // Returning here still runs the finally block, so the phase ends as Done even when the job
      // is cancelled.
      if (p is null)
      {
        Logger.Append("PicasaImporter: No Picasa database found at the specified path.");
        RequestStop(uCoreServices.Jobs.StopMode.Cancel);
        return;
      }

      SetPicasa(p);
      Logger.Append($"""
                     PicasaImporter: Loaded database:
                     Files:    {p.Files.Count}
                     Folders:  {p.Folders.Count}
                     Albums:   {p.Albums.Count}
                     Persons:  {p.Persons.Count}
                     """);

      Request.ElementsInDirectory.AddRange(ImportRequest.FromPaths(p.Files).ElementsInDirectory);
      base.Execute();
      // Albums are built only after a successful import, since they refer to the imported
      // PictureFile objects.
      if (!ShouldRollback)
      {
        DoAlbumPostprocessing(p);
      }
    }
    finally
    {
      SetPhase(ImportPhase.Done, null);
    }
  }

  private void DoAlbumPostprocessing(PicasaDatabase pba)
  {
    if (pba.Albums.Count == 0)
    {
      return;
    }

    Folder root;
    using (new DBSessionRead(DB.DBInstance))
    {
      root = DB.DBInstance.Executor.RootFolder;
    }

    foreach (var picAlbum in pba.Albums)
    {
      List<PictureFile> pictures = [];
      foreach (var hash in picAlbum.Files)
      {
        // Entries missing from the map are skipped, so an album listing 5 files with 3 found gets
        // 3 pictures, logged as "3 pictures of 5".
        if (_pictureIndex.FilesMap().TryGetValue(hash, out var pf))
        {
          pictures.Add(pf);
        }
      }

      // Removes repeats when several list entries resolve to the same PictureFile.
      pictures = [.. pictures.Distinct()];
      var name = string.IsNullOrWhiteSpace(picAlbum.Name) ? TR.General.untitled_album : picAlbum.Name;
      try
      {
        Album? album;
        using (new DBSessionRead(DB.DBInstance))
        {
          // The first nested album whose name matches, ignoring case, is reused. Re-running the
          // import merges into it, and all blank-named albums share the untitled name.
          album = DB.DBInstance.Executor.Folder_GetAlbumsAllNested(root)
            .OfType<Album>()
            .FirstOrDefault(a => string.Equals(a.GetName(), name, StringComparison.OrdinalIgnoreCase));
        }

        var created = album is null;
        if (created)
        {
          album = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(root, name));
          // The import token is set only on albums created here.
          DB.DBInstance.ExecCommand(new DbPhysical_SetImportToken(album!, picAlbum.Token));
        }

        DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album!, pictures));
        // Any thumbnail returned is disposed at once rather than kept.
        DB.DBInstance.Executor.Thumbnails_GetThumbnail(album)?.Dispose();

        Logger.Append($"""
                      Picasa Album "{name}" {(created ? "created" : "update")} with {pictures.Count} pictures of {picAlbum.Files.Count}
                      """);
      }
      catch (Exception ex)
      {
        // Failures are logged per album, and the loop goes on to the next album.
        Logger.Append($"""
                        Picasa Album "{name}"
                        {ex}
                        """);
      }
    }
  }

}
