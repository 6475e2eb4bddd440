namespace uStorage;

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using uCoreServices.BusinessLogic;

using uStorage.Command;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.ViewModel;



public partial class InstanceExecutor
{

	/// <summary>
	/// Собирает строку, отображающую выдержку, в магических дробях
	/// </summary>
	/// <param name="d">Выдержка, в секундах</param>
	private string ShutterSpeedString(decimal d)
	{
		string sSS = "";
		if (d >= 1) {
			sSS = $"{d}";
		} else if (d != 0m) {
			// Values below one second are shown as a reciprocal: 0.004 s becomes "1/250". Zero
			// yields an empty string.
			sSS = "1/" + Convert.ToInt32( 1 / d ).ToString();
		}
		return sSS;
	}


	/// <summary>
	/// Генератор миниатюр
	/// </summary>
	public Stream? Thumbnails_GetThumbnail(object obj) => obj switch {
		Album album => Thumbnails_AlbumGet(album),
		WebAlbum webAlbum => Thumbnails_AlbumGet(webAlbum),
		SmartAlbum smartAlbum => Thumbnails_AlbumGet(smartAlbum),
		CalendarYearQueryAlbum album => Thumbnails_CalendarGet(album),
		CalendarMonthQueryAlbum album => Thumbnails_CalendarGet(album),
		Event e => Thumbnails_EventGet(e),
		PictureFile p => Thumbnails_FileGet(p.objID),
		TrashObject t => Thumbnails_TrashObjectGet(t),
		Folder f => Thumbnails_FolderGet(f),
		VirtualFolderNode n => Thumbnails_VirtualFolderGet(n),
		Face f => Thumbnails_FaceGet(f.objID),
		Person p => Thumbnails_PersonGet(p),
		FaceViewModel f => Thumbnails_FaceGet(f.Face.objID),
		HolidayAlbum ha => Thumbnails_FileGet(ha.CoverFileId),
		_ => null
	};


	/// <summary>
	/// Возвращает миниатюру для объекта, помещенного в Корзину
	/// </summary>
	/// <param name="obj">Объект, помещенный в Корзину (TrashObject)</param>
	/// <returns>Поток с данными, либо null, если миниатюра не найдена.</returns>
	public Stream? Thumbnails_TrashObjectGet( TrashObject obj )
	{
		return uCoreServices.ThumbnailsEngine.GetThumbnail(obj.DeletedObjectID);
	}


	/// <summary>
	/// Возвращает миниатюру для любого альбома
	/// </summary>
	/// <param name="album">Альбом</param>
	/// <returns>Поток с данными, либо null, если файлы для создания миниатюры не найдены.</returns>
	public Stream? Thumbnails_AlbumGet( AlbumBase album )
	{
		bool bNeedNewThumb;
		List<PictureFile> files;
		using (var __ = new DBSessionRead(Db)) {
			files = AlbumBase_GetContentWithoutProtected( album );
		}

		// The middle file of the list is the cover candidate; with 5 files it is index 2, with 4
		// files index 2 as well.
		PictureFile? fileMiddle = files.Any() ? files[files.Count / 2] : null;

		using (var __ = new DBSessionRead(Db)) {
			// should recalculate thumbnil if there is no thambPicturyFile or if we was removed image
			// and there is any images in event
			bNeedNewThumb = ( ( album.thambPicturyFile == 0 || !_library.PictureFiles.files.ContainsKey( album.thambPicturyFile ) || !files.Contains( _library.PictureFiles.files[album.thambPicturyFile] ) ) && files.Any() );
		}

		// Проверяем, есть ли миниатюра; Если нет -- создаем
		if (bNeedNewThumb) {
			DBToBusinessLogic.SquareThumbSized( this, fileMiddle, uPhoto.BasicConstant.ThumbnailSize, false, out bool thumbCreated, out MemoryStream? ms );

			if (thumbCreated) {
				uCoreServices.ThumbnailsEngine.WriteThumbnail( ms, album.ObjID );
				album.ThumbnailLength = ms.Length;
				album.thambPicturyFile = fileMiddle.ObjID;
				ms.Close();
			}
		}


		// An empty album returns null even if an old thumbnail is still stored under its id.
		if (files.Any()) {
			return uCoreServices.ThumbnailsEngine.GetThumbnail( album.objID );
		} else {
			return null;
		}
	}


	/// <summary>
	/// Обновляет обложку и даты начала-окончания события
	/// </summary>
	/// <returns>Возвращает true, если миниатюра была создана или обновлена.</returns>
	public bool Thumbnails_EventCoverAndDates( Event obj )
	{
		// <0> Обновляем дату начала и окончания событий
		List<PictureFile> files;
		using (var __ = new DBSessionWrite(Db)) {
			files = PictureFileParent_FilesWithOutProtected(obj);
			// Dates are recalculated from unprotected files only, in the same write session that
			// reads them.
			Event_RecalcDates( obj, files );
		}

		// Проверяем, надо ли обновлять миниатюру
		bool needThumb;
		using (var __ = new DBSessionWrite(Db)) {
			// The cover is kept only when the file exists, still belongs to the event and the
			// thumbnail is actually on disk; any failed check rebuilds it.
			needThumb = !(obj.thambPicturyFile != 0
						  && _library.PictureFiles.files.ContainsKey(obj.thambPicturyFile)
						  && files.Contains(_library.PictureFiles.files[obj.thambPicturyFile])
						  && uCoreServices.ThumbnailsEngine.ThumbnailExists(obj.ObjID));
		}
		if (!needThumb)
			return false;

		// Обновляем превью события
		Thumbnails_EventUpdate(obj);
		return true;
	}

	/// <summary>
	/// A callback to generate an album's cover thumbnail (from a few first photos)
	/// </summary>
	public Func<List<DbBase>, byte[]>? BuildFolderCover {
		// Falls back to DefaultBuildFolderCover when no callback has been assigned.
		get => _buildFolderCover ?? DefaultBuildFolderCover;
		set => _buildFolderCover = value;
	}

	/// <summary>
	/// Get or build Folder's preview stream (a background that is consist from SMALL-sized thumbnails of top-4 images)
	/// </summary>
	public Stream? Thumbnails_FolderGet(Folder folder)
	{
		List<DbBase> inFolder = null;
		using (new DBSessionRead(Db)) {
			// Trashed items are included, and at most the first four sorted entries go to the
			// cover builder.
			inFolder = Folder_GetContentSorted(folder);
		}
		return (BuildFolderCover == null) ? null : new MemoryStream(
			BuildFolderCover(inFolder.Take(4).ToList())
		);
	}

	/// <summary>
	/// Get or build Smart Folder's thumbnail stream (a background that is consist from first sorted MEDIUM-sized thumbnails)
	/// </summary>
	public Stream? Thumbnails_VirtualFolderGet(VirtualFolderNode node)
	{
		List<DbBase> pictures = VirtualFolder_GetFirstPictures( node, count: 4 ).Cast<DbBase>().ToList();

		if (pictures.Count > 0 && DefaultBuildVirtualFolderCover != null)
			return new MemoryStream( DefaultBuildVirtualFolderCover( pictures ) );

		return null;
	}

	/// <summary>
	/// Генератор миниатюр для Событий.
	/// Если в событии менялись изображения, то миниатюры не создаются! Для их создания вызывайте Thumbnails_EventCoverAndDates()
	/// </summary>
	/// <returns>Поток с данными, либо null, если файлы для создания миниатюры не найдены.</returns>
	public Stream? Thumbnails_EventGet( Event obj )
	{
		return uCoreServices.ThumbnailsEngine.GetThumbnail(obj.ObjID);
	}

	public void Thumbnails_PictureFileParentUpdateWithFile( PictureFileParent obj, PictureFile? FrontFile )
	{
		if (FrontFile != null) {
			DBToBusinessLogic.SquareThumbSized( this, FrontFile, uPhoto.BasicConstant.ThumbnailSize, false, out bool thumbcreated, out MemoryStream? ms );
			if (thumbcreated) {
				uCoreServices.ThumbnailsEngine.WriteThumbnail( ms, obj.ObjID);
				obj.thambPicturyFile = FrontFile.ObjID;
				obj.ThumbnailLength = ms.Length;
				ms.Close();
			}
		}
	}


	/// <summary>
	/// Обновление миниатюры события
	/// </summary>
	internal void Thumbnails_EventUpdate( Event obj )
	{
		PictureFile? fileFirst = null;
		List<PictureFile> files;
		using (var __ = new DBSessionWrite(Db)) {
			files = PictureFileParent_FilesWithOutProtected(obj);
		}
		int filesCount = files.Count;
		if (files.Count > 0) {
			fileFirst = files.First();
		}
		if (filesCount > 0) {
			DBToBusinessLogic.SquareThumbSized( this, fileFirst, uPhoto.BasicConstant.ThumbnailSize, false, out bool thumbcreated, out MemoryStream? ms );
			if (thumbcreated) {
				bool written = uCoreServices.ThumbnailsEngine.WriteThumbnail( ms, obj.ObjID);
				// A failed write clears the cover id, so the next Thumbnails_EventCoverAndDates
				// call tries again.
				obj.thambPicturyFile = written ? fileFirst.ObjID : 0;
				obj.ThumbnailLength = ms.Length;
				ms.Close();
			} else {
				obj.thambPicturyFile = 0;
			}
		} else {
			// нет файлов для записи в событии
			obj.thambPicturyFile = 0;
		}
	}

	/// <summary>
	/// Выбирает миниатюру группы
	/// </summary>
	/// <returns>Поток, содержащий данные о группе, либо null, если миниатюра не найдена.</returns>
	public Stream? Thumbnails_FileGet( int objID ) =>
		uCoreServices.ThumbnailsEngine.GetThumbnail(objID);

	/// <summary>
	/// Выбирает миниатюру для Лица на фотографии
	/// </summary>
	/// <returns>Поток, содержащий данные о Лице, либо null, если миниатюра не найдена.</returns>
	public Stream? Thumbnails_FaceGet( int objID ) =>
		uCoreServices.ThumbnailsEngine.GetFaceThumbnail(objID);

	public System.Threading.Tasks.Task Thumbnails_WriteFaceChips( PictureFile file, List<FileFaceChange> changes, Dictionary<GraphicProcessor.MetaData_Face, byte[]>? chips, Action<PictureFile>? callback ) =>
		System.Threading.Tasks.Task.Run( () => {
			foreach (var change in changes) {
				// A face without a matching chip is logged and skipped; the callback still runs
				// after the whole list.
				if (chips != null && chips.ContainsKey( change.Metadata ))
					using (var stream = new MemoryStream( chips[change.Metadata] )) {
						uCoreServices.ThumbnailsEngine.WriteFaceThumbnail(stream, change.Face.objID);
						change.Face.ThumbnailLength = stream.Length;

						Calretec.UI.Jobs.Job_Diagnostic.Log(
							$"Saved face chip for faceID {change.Face.objID}"
						);
					}
				else uCoreServices.Logger.Logger.Append(
					$"==== Ignored face chip for faceID {change.Face.objID} ======="
				);
			}

			callback?.Invoke(file);
		});

	/// <summary>
	/// Выбирает миниатюру для Персоны
	/// </summary>
	/// <returns>Поток, содержащий данные о Персоне, либо null, если миниатюра не найдена.</returns>
	public Stream? Thumbnails_PersonGet( Person person )
	{
		

		List<FaceViewModel> faces;
		FaceViewModel? faceCandidateAsCover;
		using (var __ = new DBSessionRead(Db)) {
			faces = Faces_PersonGetAllFaces(person, noFilter : false);
		}
		using (var __ = new DBSessionRead(Db)) {
			faceCandidateAsCover = Person_GetCoverCandidate(person);
		}
		int count = faces.Count;

		if (count > 0 && faceCandidateAsCover != null
			&& (person.CoverFaceId == 0 || (person.LargeCoverFileId != faceCandidateAsCover.File.objID && !person.UserCover)) ) {
			ExecCommand(new Person_SetCover(person, faceCandidateAsCover.Face.objID));
			person.LargeCoverFileId = faceCandidateAsCover.File.objID;

			DBToBusinessLogic.PersonThumb( this, faceCandidateAsCover );
		}

		if (person.LargeCoverFileId > 0 && faceCandidateAsCover != null) {
			var fromCmd = uCoreServices.ThumbnailsEngine.GetPersonThumbnail(person.ObjID);
			// A missing person thumbnail is rebuilt once from the candidate before falling back to
			// the face thumbnail.
			if (fromCmd == null) {
				DBToBusinessLogic.PersonThumb( this, faceCandidateAsCover );
				fromCmd = uCoreServices.ThumbnailsEngine.GetPersonThumbnail(person.ObjID);
			}
			if (fromCmd != null)
				return fromCmd;
		}

		// fallback
		if (count > 0) {
			// get face cover
			return uCoreServices.ThumbnailsEngine.GetFaceThumbnail(person.CoverFaceId);
		} else {
			// no faces, no thumbnail
			return null;
		}		
	}

	//******************************************************************************
	#region Delete PicturyFiles

	private void RemoveFromIndex_PictureFileParent( PictureFileParent parent )
	{
		List<PictureFile> files = PictureFileParent_GetPictures( parent );
		Dictionary<int, HashSet<int>> fileParentMap = PictureFiles_BulkParentsMap( files );

		foreach (var file in files) {
			// Only files whose single parent is this one leave the indexes; a file shared with
			// another album or event keeps its index entries.
			if (fileParentMap[file.objID].Count == 1 && fileParentMap[file.objID].First() == parent.ObjID) {
				UpdateNdxsBecauseDeleteFile( file );
			}
		}

		Del_Ndx_DiscriptionToPhysicalObject( parent );
	}


	private void RemoveFromIndex_Folder( Folder folder )
	{
		Folder_AlbumsAll(folder).Where(x => x is PictureFileParent).ForEach(x => this.RemoveFromIndex_PictureFileParent((PictureFileParent)x));
		Folder_FoldersAll(folder).ForEach(x => this.RemoveFromIndex_Folder(x));
	}


	private void RestoreInIndex_PictureFileParent(PictureFileParent parent)
	{
		foreach (PictureFile pic in this.PictureFileParent_GetPictures(parent)) {
			List<KeyValuePair<Link_PictureFile_To_Parent, int>> parentLinks;
			parentLinks = this._library.PictureFiles.linksPictureFiles.Where(x => x.Key.A == pic.ObjID).ToList();
			// Mirrors RemoveFromIndex_PictureFileParent: a file is re-indexed only when this
			// parent is its sole link, so shared files are not added twice.
			if (parentLinks.Count == 1) {
				if (parentLinks[0].Key.B == parent.ObjID) {
					this.UpdateNdxsWithNewFile( pic );
				}
			} // else файл принадлежит нескольким альбомам. Ничего с ним не делаем.
		}

		Add_Ndx_DiscriptionToPhysicalObject( parent, parent.description );
	}

	private void RestoreInIndex_Folder(Folder folder)
	{
		Folder_AlbumsAll(folder).Where(x => x is PictureFileParent).ForEach(x => this.RestoreInIndex_PictureFileParent((PictureFileParent)x));
		Folder_FoldersAll(folder).ForEach(x => this.RestoreInIndex_Folder(x));
	}


	private void MoveToTrash_BulkFiles_NoIndexUpdate( List<PictureFile> files, PictureFileParent? parent )
	{
		// Links are removed before trash objects are created, so each trash object records the
		// parent the file came from, or 0 when several parents were unregistered at once.
		Logic.UnregisterParent(files, parent);

		files.ForEach( file => {
			TrashObject to = Fabric.ConstructTrashObject();
			to.DeletedObjectID = file.ObjID;
			to.Parent = parent != null ? parent.ObjID : 0;
		});
	}


	/// <summary>
	/// INTERNAL, do NOT use explicitly!
	/// Bulk MoveToTrash.
	/// </summary>
	internal void MoveToTrash_BulkFiles( List<PictureFile> files, PictureFileParent? parent )
	{
		List<PictureFileParent> parents = new();

		if (parent == null) {
			// Handle each file parent. Need to handle & update parent including covers, names and dates
			var parentids = PictureFileParent_BulkGetParents(files);
			this.MoveToTrash_BulkFiles_NoIndexUpdate(files, null);
			parentids.ForEach(x => parents.Add((PictureFileParent)this.Obj(x)));
		} else {
			parents.Add(parent);
			this.MoveToTrash_BulkFiles_NoIndexUpdate(files, parent);
		}

		// Update covers, dates and names for parent
		foreach (var par in parents.Distinct()) {
			if (par is Event)
				this.Thumbnails_EventCoverAndDates((Event)par);
			if (par is Album)
				this.Thumbnails_AlbumGet((Album)par);
		}

		// nullify cache
		this.ResetCache(null);
	}

	private void MoveToTrash_Event(Event e)
	{
		Logic.EventSet_RemoveEvent(e);

		TrashObject to = Fabric.ConstructTrashObject();
		to.DeletedObjectID = e.ObjID;
		// Events always record the events set as their trash parent, so restoring returns them
		// there.
		to.Parent = EventsSet.ObjID;
	}

	private void MoveToTrash_Parent(PictureFileParent parent)
	{
		var parentFolder = Folder_GetParentFolderOfAlbum(parent);
		if (parentFolder != null) {
			_library.links.RemoveAll(x => x is Link_Album_To_Folder && x.A == parent.objID && x.B == parentFolder.objID);
		}

		TrashObject to = this.Fabric.ConstructTrashObject();
		to.DeletedObjectID = parent.ObjID;
		// An album outside any folder records 0 as its trash parent.
		to.Parent = parentFolder != null ? parentFolder.ObjID : 0;
	}

	/// <summary>
	/// Specific case! Do NOT use with de-duplication queries!!
	/// </summary>
	private void MoveToTrash_SmartAlbum(SmartAlbum a)
	{
		// Do NOT remove PIctures from SmartAlbum because this a SmartFolder and we do NOT save links with pictures in was even for simple Albums.

		// Remove link to Folder
		var parentFolder = Folder_GetParentFolderOfAlbum(a);
		// This method reads parentFolder.objID directly, so it expects the smart album to be
		// inside a folder.
		_library.links.RemoveAll(x => x is Link_Album_To_Folder && x.A == a.objID && x.B == parentFolder.objID);

		TrashObject to = this.Fabric.ConstructTrashObject();
		to.DeletedObjectID = a.ObjID;
		to.Parent = parentFolder.ObjID;
	}

	private void MoveToTrash_Folder(Folder f)
	{
		// The parent must be read before Folders_DeleteFolder unlinks the folder.
		Folder parent = Folder_GetParent( f );

		Logic.Folders_DeleteFolder( f );

		TrashObject to = this.Fabric.ConstructTrashObject();
		to.DeletedObjectID = f.ObjID;
		to.Parent = parent.ObjID;

		// Обновляет ндексы до файлов, лежащих в удаляемой папке
		RemoveFromIndex_Folder( f );
	}

	/// <summary>
	/// Перемещает Событие, Альбом или Папку в Корзину.
	/// </summary>
	internal void MoveToTrash( DbBase obj )
	{
		// Event is checked before PictureFileParent, so events get their own path even if they
		// match the broader type.
		if (obj is Event) {
			MoveToTrash_Event((Event)obj);
		} else if (obj is PictureFileParent) {
			MoveToTrash_Parent((PictureFileParent)obj);
		} else if (obj is Folder ) {
			MoveToTrash_Folder((Folder)obj);
		} else if (obj is SmartAlbum) {
			MoveToTrash_SmartAlbum((SmartAlbum)obj);
		} else {
			throw new ArgumentException("Unknow object type to move to Trash - " + obj.GetType().ToString());
		}
	}

	#endregion    // Delete PicturyFiles
	//=======================================================

	/// <summary>
	/// INTERNAL USE ONLY !!!! NOT FOR EXTERNAL USE !!!!
	/// Deletes trash objects forever. Files are deleted only if the trash is their only parent and they are not protected.
	/// </summary>
	internal void DelForever_BulkObjects( IEnumerable<TrashObject> objects )
	{
		// Transforms list of trash objects into files map and trash objects map
		Dictionary<int, int> files = new ();
		Dictionary<int, TrashObject> map = new ();
		foreach (var o in objects.ToList()) {
			DbBase deletedObject = Obj(o.DeletedObjectID);
			if (deletedObject is PictureFile) {
				// Если это файл, заносим в реестр.
				if (!files.ContainsKey(deletedObject.objID) && !map.ContainsKey(deletedObject.objID)) {
					files.Add(deletedObject.objID, 0);
					map.Add(deletedObject.objID, o);
				}
				continue;
			}

			// Otherwise delete object
			DelForever_SingleObject(o);
		}


		// Deleting files from trash. Clean files and delete them only if trash is the only parent
		if (files.Count > 0) {
			// Files returned by Safe_GetAllObjectsByType are excluded from deletion even when
			// otherwise orphaned.
			HashSet<int> safed_files = new(
				this.Safe_GetAllObjectsByType<PictureFile>().Select(x => x.objID)
			);

			// Count trash objects per deleted object
			var map_data = _library.elements.OfType<TrashObject>().GroupBy(x => x.DeletedObjectID).Select(g => new KeyValuePair<int, int>(g.Key, g.Count()));	// GroupBy and Count will 100% sync with original collection
			var map_deleted_objects_count = map_data.ToDictionary(x => x.Key, y => y.Value);

			// Count children. If children count == files in trash count, then it will be deleted with trash and we can delete file
			foreach (var pair in _library.PictureFiles.linksPictureFiles.Where(x => files.ContainsKey(x.Key.FileId)).ToList()) {
				files[pair.Key.FileId] += 1;
			}

			// Delete zero parented and in trash last files
			List<PictureFile> files_to_delete = files.Keys.Where(x => files[x] == 0 && map_deleted_objects_count[x] == 1 && !safed_files.Contains(x)).Select(x => Obj(x) as PictureFile).ToList();

			sDeleteFiles( files_to_delete, false, true );
		}

		// Runs after the file pass so the trash-object counts above still include the objects
		// being purged.
		_library.listAllObjects.RemoveAll(x => objects.Contains(x));
	}

	/// <summary>
	/// Удаляет объект навсегда, не перемещая его в корзину. Для файлов проверяет - принадлежит ли файл только этому объекту или еще где-нибудь? Если нет, то сам файл тоже удаляется!
	/// </summary>
	internal void DelForever_Parent( PictureFileParent album )
	{
		// удаляем группу
		_library.PictureFiles.linksPictureFiles.Where(x => x.Key.ParentId == album.objID).ToList().ForEach(x => _library.PictureFiles.linksPictureFiles.TryRemove(x));

		// Run after removing the album's links so files left with no parent are cleaned up in the
		// same call.
		CleanUpOrphansFiles();

		// удаляем всё из основного списка
		_library.listAllObjects.Remove(album.objID);
	}

	/// <summary>
	/// Deleted from trash single element. For files with parent for every type of element.
	/// </summary>
	internal void DelForever_SingleObject( TrashObject to )
	{
		// removes from links trasharray and trash object
		_library.listAllObjects.Remove(to.objID);

		// if expired link for file in Trash we just remove trash object + we are done
		if (!_library.listAllObjects.ContainsKey(to.DeletedObjectID) && !_library.PictureFiles.files.ContainsKey(to.DeletedObjectID))
			return;

		// get deleted object removes it from all links and removes object file from base
		DbBase deletedObject = Obj(to.DeletedObjectID);
		if (deletedObject is PictureFile) {
			// if we have a both parent - album and event where image stored - checks if image lies only in this parent
			var destinationParents = _library.PictureFiles.linksPictureFiles.Where(x => x.Key.A == to.DeletedObjectID).Select(x => (PictureFileParent)Obj(x.Key.ParentId)).ToList();

			// A file still linked to any parent is kept; only its trash entry is dropped.
			if (destinationParents.Count == 0) {
				// Нигде не значится в привязках, можно удалить
				sDeleteFiles([deletedObject as PictureFile], false, false);
			}
			return;
		} else if (deletedObject is PictureFileParent) {
			_library.PictureFiles.linksPictureFiles.Where(x => (PictureFileParent)Obj(x.Key.ParentId) == deletedObject).ToList().ForEach(x => _library.PictureFiles.linksPictureFiles.TryRemove(x));
			// после очистки альбома, надо проверять лежат ли файлы в привязках
			CleanUpOrphansFiles();
		} else if (deletedObject is Folder) {
			DelForever_Folder((Folder)deletedObject);
			// чистим журнал файлов
			CleanUpOrphansFiles();
		}
	}
}
