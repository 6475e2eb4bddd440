/*
 * Runs a photo import as a background job with these phases: collect files, optionally block until
 * the user confirms or discards, index the files, then roll back if the job asks for it. Phase,
 * discard flag and confirmation are shared between the job thread and callers such as the UI.
 * Job_PhototecaImport feeds the base job paths from a parsed database. After a successful run it
 * restores favorites, tags, folders and albums, and it keys each created object by an import token
 * so a rerun reuses objects instead of duplicating them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using uCoreServices.FAL;
using uCoreServices.Jobs;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;
using Logger = uCoreServices.Logger;

namespace Calretec.BusinessLogic.Import
{
	public class ImportRequest
	{
		public string                        RootImportFolderPath;
		public DriveInfoExt                  RemovableDrive;
		public string                        EventName;
		/// <summary>
		/// Files and directories to import; FromPaths fills it, and Job_PhototecaImport appends to
		/// it before running the base job.
		/// </summary>
		public List<FileSystemInfoExt>       ElementsInDirectory = new();
		public bool HasNoUI;
		public bool StoreEventInDB = true;

		/// <summary>
		/// A path that exists as a directory becomes a DirectoryInfoExt, and the directory check
		/// comes first. A path that is neither a directory nor a file is dropped without notice.
		/// </summary>
		public static ImportRequest FromPaths( IEnumerable<string> paths )
		{
			var r = new ImportRequest();
			foreach( var path in paths )
				if( uCoreServices.IO.FileSystem.IsDirectoryExists( path ) )
					r.ElementsInDirectory.Add( new DirectoryInfoExt( path ) );
				else if( uCoreServices.IO.FileSystem.IsFileExists( path ) )
					r.ElementsInDirectory.Add( new FileInfoExt( path ) );
			return r;
		}
	}

	public class ImportResult
	{
		public int CollectedFiles;
		public int NetworkFiles, RemovableFiles, RegularFiles;
		public int ImportedCount;
		/// <summary>
		/// A concurrent bag, so entries can be added from several threads.
		/// </summary>
		public ConcurrentBag<FileInfoExt> SkippedFiles = new();
	}

	public class Job_Import : Job
	{
		private readonly IImportInteraction             _interaction;
		/// <summary>
		/// Completed once, by Confirm with true or Discard with false; TrySetResult makes later
		/// calls no-ops, so the first decision wins.
		/// </summary>
		private readonly TaskCompletionSource<bool>     _confirmation = new (TaskCreationOptions.RunContinuationsAsynchronously);
		/// <summary>
		/// Volatile so Phase and IsDiscarded read from other threads see the latest value written
		/// by the job thread or Discard.
		/// </summary>
		private volatile ImportPhase                    _phase;
		private volatile bool                           _discarded;

		private readonly ImportRequest                  _request;
		private readonly ImportResult                   _result;
		private readonly bool                           _requireConfirmation;

		public Job_Import(ImportRequest request, IImportInteraction interaction, bool requireConfirmation = true)
		{
			_request = request;
			_result  = new ImportResult();
			_requireConfirmation = requireConfirmation;

			_interaction = interaction;
		}
		public ImportRequest Request => _request;
		public ImportResult Result => _result;
		public bool RequireConfirmation => _requireConfirmation;
		public ImportPhase Phase => _phase;
		public bool IsDiscarded => _discarded;
		/// <summary>Asked, on entering AwaitingConfirmation, whether the collected files (State) are imported.</summary>
		public IImportInteraction Interaction => _interaction;

		internal bool HasStopRequested() => ShouldStop();

		public override string ClassName() => RequireConfirmation ? "Job_ConfirmedImport" : "Job_Import";
		protected override string WaitingName => uPhoto.TR.Jobs.Import_photos;

		public void Confirm() => _confirmation.TrySetResult( true );

		/// <summary>
		/// The flag is set first so an Execute that has not started yet returns at once; a waiting
		/// Execute either sees false or is woken by the cancel request.
		/// </summary>
		public void Discard()
		{
			_discarded = true;
			_confirmation.TrySetResult( false );
			RequestStop(StopMode.Cancel);
		}
		/// <summary>
		/// A null name keeps the current job name and changes only the phase before progress is
		/// pushed.
		/// </summary>
		internal void SetPhase( ImportPhase phase, string name )
		{
			_phase = phase;
			if( name != null )
				msName = name;
			UpdateJobProgress();
		}

		/// <summary>
		/// Unlike SetPhase, this does not call UpdateJobProgress.
		/// </summary>
		internal void StartImporting( int count )
		{
			_phase  = ImportPhase.Importing;
			msName  = uPhoto.TR.Jobs.Importing;
			JobSize = count;
		}

		internal void ReportPictureProgress( int progress, PictureFile file )
		{
			State = file;
			UpdateWithArgs( progress, file );
		}

		internal void RequestStop() => RequestStop( StopMode.Stop );
		/// <summary>
		/// The outer finally sets the phase to Done on every exit, including the early returns.
		/// </summary>
		protected override void Execute()
		{
			try
			{
				if( _discarded )
					return;

				var ctx = new ImportJobState(this, Request, Result, _interaction);

				SetPhase( ImportPhase.Collecting, uPhoto.TR.Jobs.Searching_photos );

				List<FileInfoExt> filesList;
				try
				{
					filesList = FileFilters.SearchForFilesForImport( ctx, CancellationToken );
				}
				catch (OperationCanceledException)
				{
					RequestStop(StopMode.Cancel);
					return;
				}

				if( RequireConfirmation )
				{
					// Exposes the collected list as State before the phase change makes the job
					// await confirmation.
					State = filesList;
					SetPhase( ImportPhase.AwaitingConfirmation, null );
					try
					{
						// Blocks the job thread until Confirm or Discard completes the source, or
						// until the token is cancelled.
						_confirmation.Task.Wait( CancellationToken );
					}
					catch (OperationCanceledException)
					{
						RequestStop(StopMode.Cancel);
						return;
					}

					// Discarded: return without indexing anything.
					if( !_confirmation.Task.Result )
						return;
				}


				var processingFilesLib = new FileIndexer(ctx);
				// If Initialize fails, nothing has been indexed, so the job is cancelled before
				// Run.
				if( !processingFilesLib.Initialize( filesList ) )
				{
					Logger.Logger.Append( "SubThreadLibInitializedCallback0 - Insufficient processing threads. Cancelling job" );
					RequestStop( StopMode.Cancel );
					return;
				}

				var started = DateTime.Now;

				try
				{
					processingFilesLib.Run( filesList, CancellationToken );
					// Checked after Run so everything indexed in this run is undone when a
					// rollback was requested.
					if( ShouldRollback )
					{
						SetPhase( ImportPhase.RollingBack, null );
						ctx.Rollback();
					}
				}
				finally
				{
					// Runs even if Run or Rollback throws.
					DBInstance.DbLog.Counter = 600;
				}

				// The event log records whether the run was rolled back; the interaction is told
				// Finished only when it was not.
				ctx.SaveEventLog( started, ShouldRollback );

				if( !ShouldRollback )
					_interaction.Finished( this );
			}
			finally
			{
				SetPhase( ImportPhase.Done, null );
			}
		}

	}

	public class Job_PhototecaImport : Job_Import
	{
		private readonly PhototecaDatabase _database;
		private readonly ImportInteractionProxy _reader;

		/// <summary>
		/// The same proxy serves as the base job's interaction and as _reader, whose FilesMap later
		/// resolves database paths to imported PictureFiles.
		/// </summary>
		private Job_PhototecaImport( ImportInteractionProxy reader, PhototecaDatabase db, bool requireConfirmation )
			: base(new ImportRequest(), reader, requireConfirmation)
		{
			_database = db ?? throw new ArgumentNullException( "database" );
			_reader   = reader;
		}

		public Job_PhototecaImport( IImportInteraction interaction, PhototecaDatabase db, bool requireConfirmation )
			: this( new ImportInteractionProxy( interaction ), db, requireConfirmation )
		{
		}

		public override string ClassName() => "Job_PhototecaImport";

		/// <summary>
		/// base.Execute sets Done in its own finally before CreateFamilyTree runs; this finally
		/// sets Done again for paths where base.Execute throws or is not reached.
		/// </summary>
		protected override void Execute()
		{
			try
			{
				SetPhase( ImportPhase.Collecting, uPhoto.TR.Jobs.Searching_photos );

				Logger.Logger.Append( $"Parsed database: " +
				                      $"{_database.Files.Count} files, " +
				                      $"{_database.Favorites.Count} favorites, " +
				                      $"{_database.Tagged.Count} tags, " +
				                      $"{_database.Albums.Count} albums, " +
				                      $"{_database.LiveAlbums.Count} live albums, " +
				                      $"{_database.SmartAlbums.Count} smart albums" );

				// Database file paths go through FromPaths, so paths missing on disk are dropped
				// before collection.
				Request.ElementsInDirectory.AddRange( ImportRequest.FromPaths( _database.Files ).ElementsInDirectory );
				base.Execute();

				if( !ShouldRollback )
					CreateFamilyTree();
			}
			finally
			{
				SetPhase( ImportPhase.Done, null );
			}
		}

		/// <summary>
		/// Applies favorites and tags first, then maps existing tokens inside a read session, then
		/// rebuilds each top-level source folder's children directly under the root folder, and
		/// finally announces the rebuilt tree.
		/// </summary>
		private void CreateFamilyTree()
		{
			RestoreFavoritesAndTags();

			Folder rootFolder;
			var folders = new Dictionary<string, DbPhysical>();

			// The read session covers only the walk over existing objects; the create commands
			// below run after it ends.
			using( var _ = new DBSessionRead(DBInstance) )
			{
				rootFolder = DBInstance.Executor.RootFolder;
				PopulateExistingByToken( rootFolder, folders );
			}

			foreach( var folder in _database.FolderTree )
				RestoreFoldersRecursive( folder, rootFolder, folders );

			Messages.Instance.Publish( new FoldersTreeRebuilt() );
		}

		/// <summary>
		/// One try covers both steps, so an exception while setting favorites also skips tags;
		/// either failure is only logged.
		/// </summary>
		private void RestoreFavoritesAndTags()
		{
			try
			{
				var fav = ResolvePictures( _database.Favorites );
				if( fav.Count > 0 )
					DBInstance.ExecCommand( new PictureFile_SetFavoritedMultiple( fav, true ) );

				var tagged = ResolvePictures( _database.Tagged );
				if( tagged.Count > 0 )
					DBInstance.ExecCommand( new PictureFile_SetTaggedMultiple( tagged, true ) );
			}
			catch( Exception ex )
			{
				Logger.Logger.Append( $"Could not apply favorites/tags. {ex}" );
			}
		}
		/// <summary>
		/// Walks depth-first over albums and subfolders below folder; the starting folder's own
		/// token is not recorded.
		/// </summary>
		private static void PopulateExistingByToken( Folder folder, Dictionary<string, DbPhysical> byToken )
		{
			var exec = DBInstance.Executor;
			foreach( var album in exec.Folder_AlbumsAll( folder ) )
				TryAppendToken( album, byToken );
			foreach( var sub in exec.Folder_FoldersAll( folder ) )
			{
				TryAppendToken( sub, byToken );
				PopulateExistingByToken( sub, byToken );
			}
		}

		/// <summary>
		/// Objects with no token are ignored, and with duplicates the first one found keeps the
		/// token.
		/// </summary>
		private static void TryAppendToken( DbPhysical phys, Dictionary<string, DbPhysical> byToken )
		{
			string token = phys switch
			{
				Album a      => a.ImportToken,
				SmartAlbum s => s.ImportToken,
				Folder f     => f.ImportToken,
				_            => null,
			};

			if( !string.IsNullOrEmpty( token ) && !byToken.ContainsKey( token ) )
				byToken.Add( token, phys );
		}
		/// <summary>
		/// Reuses a Folder already carrying the token. If the token maps to a non-folder, a new
		/// folder is created and Add throws; RestoreFoldersRecursive then logs the failure and
		/// skips that subtree.
		/// </summary>
		private Folder RestoreFolder(PhototecaFolder source, Folder target, Dictionary<string, DbPhysical> byToken)
		{
			// For example, Id 42 gives "PhotoLibraryId:42".
			var id = ImportIdToken(source.Id);

			if (byToken.TryGetValue(id, out var existing) && existing is Folder f0)
				return f0;

			var target0 = DBInstance.ExecCommand(new Folder_CreateNewInFolder(target, OrDefault(source.Name, uPhoto.TR.General.untitled_folder)));
			DBInstance.ExecCommand(new DbPhysical_SetImportToken(target0, id));

			byToken.Add(id, target0);

			return target0;
		}

		/// <summary>
		/// Subfolders are restored and then descended into. A failed subfolder skips its whole
		/// subtree. The source's albums are placed in target, next to those subfolders.
		/// </summary>
		private void RestoreFoldersRecursive(PhototecaFolder source, Folder target, Dictionary<string, DbPhysical> byToken)
		{
			Folder modifiedTarget = null;

			foreach (var folder in source.Folders)
			{
				try
				{
					modifiedTarget = RestoreFolder(folder, target, byToken);
				}
				catch (Exception ex)
				{
					Logger.Logger.Append($"Folder {folder.Name} not restored\r\n {ex}");
					continue;
				}

				RestoreFoldersRecursive(folder, modifiedTarget, byToken);
			}

			foreach (var album in source.Albums)
				RestoreAlbum(album, target, byToken);
		}

		/// <summary>
		/// Regular and live albums found by token get the new files merged in, while smart albums
		/// are created only when their token is absent and are never updated. Each album's failure
		/// is logged and does not stop the others.
		/// </summary>
		private void RestoreAlbum( PhototecaAlbumBase source, Folder target, Dictionary<string, DbPhysical> byToken )
		{
			var name = OrDefault(source.Name, uPhoto.TR.General.untitled_album);
			try
			{
				switch( source )
				{
					case PhototecaAlbum album:
					{
						var token = ImportIdToken(album.Id);

						// If the token maps to something that is not a PictureFileParent, the else
						// branch runs and byToken.Add throws, so the album is logged as not
						// restored.
						if (byToken.TryGetValue(token, out var existing) && existing is PictureFileParent parent)
							AddFiles(parent, album.Files);
						else
						{
							var merged = DBInstance.ExecCommand( new Album_CreateNewInFolder( target, name ) );
							DBInstance.ExecCommand( new DbPhysical_SetImportToken( merged, token ) );
							byToken.Add( token, merged );
							AddFiles( merged, album.Files );
						}
						break;
					}

					case PhototecaLiveAlbum liveAlbum:
					{
						var token = ImportIdToken(liveAlbum.Id);

						if (byToken.TryGetValue(token, out var existing) && existing is PictureFileParent parent)
						{
							AddFiles(parent, liveAlbum.Files);
						}
						else
						{
							// A live album is created outside any folder, given one Path-only
							// condition per source path, and then moved into target.
							var merged = DBInstance.ExecCommand( new LiveAlbum_CreateNew( name ) );
							DBInstance.ExecCommand( new DbPhysical_SetImportToken( merged, token ) );
							byToken.Add( token, merged );
							DBInstance.ExecCommand( new LiveAlbum_SetConditions( merged, liveAlbum.Paths.Select( path => new LiveAlbumCondition { Path = path } ).ToList() ) );
							DBInstance.ExecCommand( new AlbumBase_MoveToFolder( target, merged ) );
							AddFiles( merged, liveAlbum.Files );
						}
						break;
					}

					case PhototecaSmartAlbum smart:
					{
						var id = ImportIdToken(smart.Id);
						if( !byToken.ContainsKey( id ) )
						{
							var merged = DBInstance.ExecCommand( new SmartAlbum_CreateDefault( name ) );
							DBInstance.ExecCommand( new DbPhysical_SetImportToken( merged, id ) );
							byToken.Add( id, merged );
							DBInstance.ExecCommand( new SmartAlbum_SetConditions( merged, MapConditions( smart ) ) );
							DBInstance.ExecCommand( new SmartAlbum_SetMaching( merged, smart.MatchAll ) );
							DBInstance.ExecCommand( new AlbumBase_MoveToFolder( target, merged ) );
						}
						break;
					}
				}

				// Also logged when the source type matches none of the cases.
				Logger.Logger.Append( $"Album [{name}] restored successfully" );
			}
			catch( Exception ex )
			{
				Logger.Logger.Append( $"Album [{name}] NOT restored\r\n {ex}" );
			}
		}

		/// <summary>
		/// When no path resolves, no command is issued.
		/// </summary>
		private void AddFiles( PictureFileParent parent, IEnumerable<string> paths )
		{
			var pictures = ResolvePictures(paths);
			if( pictures.Count == 0 )
				return;

			DBInstance.ExecCommand( new PictureFileParent_AddPictureFiles( parent, pictures ) );
			DBInstance.Executor.Thumbnails_GetThumbnail( parent )?.Dispose();
		}

		/// <summary>
		/// Paths that were not imported in this run (absent from FilesMap) are skipped. Distinct
		/// drops repeated pictures and keeps first-seen order.
		/// </summary>
		private List<PictureFile> ResolvePictures( IEnumerable<string> paths )
		{
			var result = new List<PictureFile>();
			foreach( var path in paths )
			{
				if( !_reader.FilesMap().TryGetValue( path, out var pictureFile ) )
					continue;

				result.Add( pictureFile );
			}

			return result.Distinct().ToList();
		}

		/// <summary>
		/// Attribute and operation are converted by enum name, and Enum.Parse throws on an unknown
		/// name, which RestoreAlbum catches. A condition whose non-null argument cannot be mapped
		/// is dropped; a null argument is kept as null.
		/// </summary>
		private static List<SmartAlbumCondition> MapConditions( PhototecaSmartAlbum smart )
		{
			var result = new List<SmartAlbumCondition>();
			foreach( var condition in smart.Conditions )
			{
				var argument = MapValue( condition.Argument );
				if( condition.Argument != null && argument == null )
				{
					Logger.Logger.Append( $"SmartAlbum {smart.Name}: ignoring a condition with unknown argument" );
					continue;
				}

				result.Add( new SmartAlbumCondition
				{
					attribute  = Enum.Parse<SAAttribute>( condition.Attribute.ToString() ),
					operation  = Enum.Parse<SAOperation>( condition.Operation.ToString() ),
					argument1  = argument,
				} );
			}

			return result;
		}

		/// <summary>
		/// Looks up the class with the same simple name in the namespace of the new BaseValue and
		/// copies public instance fields by name. Enums are converted by name, and a failed enum
		/// conversion returns null for the whole value. Missing target fields and null values are
		/// skipped, and a type mismatch is logged and leaves that field at its default.
		/// </summary>
		private static uStorage.Data.SmartAlbumValues.BaseValue MapValue( uStorage.Legacy.uStorage1.BaseValue value )
		{
			if( value is null )
				return null;

			var target = typeof( uStorage.Data.SmartAlbumValues.BaseValue ).Assembly.GetType( typeof( uStorage.Data.SmartAlbumValues.BaseValue ).Namespace + "." + value.GetType().Name );
			if( target == null )
				return null;

			var clone = (uStorage.Data.SmartAlbumValues.BaseValue)Activator.CreateInstance( target );
			foreach( var field in value.GetType().GetFields( System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance ) )
			{
				var targetField = target.GetField( field.Name );
				object val      = field.GetValue( value );
				if( targetField == null || val == null )
					continue;

				if( targetField.FieldType.IsEnum && field.FieldType.IsEnum )
				{
					if( !Enum.TryParse( targetField.FieldType, val.ToString(), out var parsed ) )
						return null;
					val = parsed;
				}

				if( targetField.FieldType.IsInstanceOfType( val ) )
					targetField.SetValue( clone, val );
				else
					Logger.Logger.Append( $"SmartAlbumValues type missmatch: {target.Name}.{field.Name}" );
			}

			return clone;
		}

		private static string ImportIdToken(int id) => "PhotoLibraryId:" + id.ToString();

		/// <summary>
		/// Null, empty or whitespace-only names fall back to b.
		/// </summary>
		private static string OrDefault(string a, string b) =>
			string.IsNullOrWhiteSpace( a ) ? b : a;
	}
}
