/*
 * Removes nested face records and answers folder, album and geo queries over the in-memory library
 * in `_library`. Folder and album hierarchy is not stored on the objects: it is rebuilt on each
 * call by scanning `_library.links` for folder-in-folder and album-to-folder link objects, and
 * protected objects from `Safe_GetClosedObjectByType` are filtered out. The geo methods share
 * `locations` and `index_LocationsFiles` (location id to set of file ids) and touch them only
 * under `PictureFilesContainer._syncRoot`. Most readers copy ids inside the lock and resolve them
 * to `PictureFile` objects after releasing it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Drawing;
using System.Linq;
using GraphicProcessor;
using uCoreServices.Logger;
using uStorage.Data;
using uStorage.Data.Albums;
using Folder = uStorage.Data.Folder;

namespace uStorage
{
	public partial class InstanceExecutor
	{
        /// <summary>
        /// For each file, marks every face whose rectangle lies wholly inside another face of the
        /// same file, then deletes it everywhere: file and person links, the `faces` dictionary,
        /// the search index, and the file's metadata and keywords. Two faces with equal rectangles
        /// contain each other, so both are removed. Returns the id of every file visited, changed
        /// or not.
        /// </summary>
        public List<int> Faces_RemoveNestedFaces()
		{
			var objIdFiles = new List<int>();

			var files = _library.PictureFiles.files.Values;
			foreach (PictureFile file in files)
			{
				// Faces are collected first and removed in a second loop so the `Faces` list is
				// not changed while `Any` and `foreach` are enumerating it.
				var facesToRemove = new List<MetaData_Face>();
				foreach (MetaData_Face face in file.MetaDataArray.Faces)
				{
					RectangleF faceRectangle = FaceToRectangle(face);
					// The id check stops a face from matching itself, since every rectangle
					// contains itself.
					bool containsOtherFace = file.MetaDataArray.Faces.Any(x => FaceToRectangle(x).Contains(faceRectangle) && !(x.FaceObjectId == face.FaceObjectId));
					if (containsOtherFace)
					{
						facesToRemove.Add(face);
					}
				}

				// Удаляем лишние лица
				foreach (MetaData_Face faceToRemove in facesToRemove)
				{
					Face dbFace;
					if (_library.PictureFiles.faces.TryGetValue(faceToRemove.FaceObjectId, out dbFace))
					{
						// The person is resolved before any link is removed, so the face can still
						// be detached from that person.
						Face_GetClusterAndPerson(dbFace, out Person person);

                        //Удаляем линки
                        _library.PictureFiles.files[dbFace.FileId].Faces.Remove(dbFace.objID);
						if (person != null)
						{
							person.Faces.Remove(dbFace.objID);
						}

						//Удаляем объект
						_library.PictureFiles.faces.TryRemove(dbFace.ObjID, out _);
						using (var write = DB.SearchIndexWrite())
						{
							IndexHost.Index.Remove((ulong)dbFace.ObjID);
						}
					}

					// Удаляем лицо из MetaDataArray
					file.MetaDataArray.Faces.Remove(faceToRemove);
					// The keyword equal to the face name is dropped together with the face.
					file.MetaDataArray.IPTC_Keywords.Remove(faceToRemove.Name);
				}

				objIdFiles.Add(file.ObjID);
			}

			// Runs once after all files, so persons left without faces are handled in a single
			// pass.
			Faces_PersonsCleanup();
            return objIdFiles;
		}

		/// <summary>
		/// Face coordinates are the centre of the box, so the corner is shifted back by half the
		/// size: X=100, Y=50, W=20, H=10 gives a rectangle at (90, 45) sized 20 by 10.
		/// </summary>
		private RectangleF FaceToRectangle(MetaData_Face face)
		{
			return new RectangleF
				(face.X - (face.W / 2f),
					face.Y - (face.H / 2f),
					face.W,
					face.H);
		}

		/// <summary>
		/// Sums file sizes recursively over visible subfolders; only albums of type `Album` count,
		/// and other `AlbumBase` kinds add nothing.
		/// </summary>
		public long Folder_GetFilesSize(Folder obj)
		{
			long result = 0;
			foreach (AlbumBase album in Folder_AlbumsWithOutProtected(obj))
			{
				if (album is Album)
				{
					result += PictureFileParent_GetFilesSize(album as Album);
				}
			}
			foreach (Folder folder in Folder_FoldersWithOutProtected(obj))
			{
				result += Folder_GetFilesSize(folder);
			}
			return result;
		}

		/// <summary>
		/// Добавленние в дерево старого элемента
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public IEnumerable<Folder> Folder_GetFolderTree(Folder obj)
		{
			// `Union` keeps the root first and drops repeats; the whole tree is built lazily, only
			// when the result is enumerated.
			return new List<Folder> { obj }.AsEnumerable().Union(Folder_GetFolderTreeByFolder(Folder_FoldersAll(obj)));
		}

		private IEnumerable<Folder> Folder_GetFolderTreeByFolder(IEnumerable<Folder> ff)
		{
			// Recursion stops at folders with no children, where `Folder_FoldersAll` returns an
			// empty list.
			return ff.Union(ff.SelectMany(oneFolder => Folder_GetFolderTreeByFolder(Folder_FoldersAll(oneFolder))));
		}


		public IEnumerable<Folder> Folder_FoldersAll(Folder obj)
		{
			// In a folder link, A is the child and B the parent; `ToList` gives callers a fixed
			// snapshot of the matching links.
			return _library.links
				.Where(x => x is Link_FolderA_Inside_FolderB && x.B == obj.ObjID)
				.Select(x => x.GetA(this))
				.Cast<Folder>()
				.ToList();
		}

		public IEnumerable<Folder> Folder_FoldersWithOutProtected(Folder obj)
		{
			// `Except` also removes duplicate entries, not only closed folders.
			return Folder_FoldersAll(obj).Except(Safe_GetClosedObjectByType<Folder>());
		}

		public IEnumerable<AlbumBase> Folder_AlbumsAll(Folder obj)
		{
			// In an album link, A is the album and B its folder.
			return _library.links
				.Where(x => x is Link_Album_To_Folder && x.B == obj.ObjID)
				.Select(x => x.GetA(this))
				.Cast<AlbumBase>()
				.ToList();
		}

		public IEnumerable<AlbumBase> Folder_AlbumsWithOutProtected(Folder obj)
		{
			return Folder_AlbumsAll(obj).Except(Safe_GetClosedObjectByType<AlbumBase>());
		}

		public Folder Folder_GetParent(Folder folder)
		{
			// `First` throws when the folder has no parent link, for example at a root folder.
			return (Folder)_library.links
				.First(x => x is Link_FolderA_Inside_FolderB && x.A == folder.objID)
				.GetB(this);
		}

		public Folder Folder_GetParentFolderOfAlbum(AlbumBase a)
		{
			// When an album has several folder links, the first one in `links` wins;
			// `Report_DuplicateAlbumFolderLinks` logs such albums.
			var linkAlbum = _library.links
				.Where(x => x is Link_Album_To_Folder && x.A == a.objID)
				.FirstOrDefault();

			return linkAlbum == null ? null : linkAlbum.GetB(this) as Folder;
		}

		/// <summary>
		/// Диагностика: альбом должен держать ровно одну ссылку на папку.
		/// Пишет каждый найденный дубликат в лог (с именами альбома и папок).
		/// </summary>
		public void Report_DuplicateAlbumFolderLinks()
		{
			// Any exception is only logged, so this report never stops its caller.
			try
			{
				List<IGrouping<int, Link_Album_To_Folder>> dups;
				using (var session = new DBSessionRead(Db))
				{
					// The grouping runs inside a read session and is materialized there; name
					// lookups for the log happen after the session closes.
					dups = _library.links
						.OfType<Link_Album_To_Folder>()
						.GroupBy(x => x.A)
						.Where(g => g.Count() > 1)
						.ToList();
				}

				if (dups.Count == 0)
					return;

				Logger.Append($"DUPLINKS: {dups.Count} album(s) hold more than one folder link");
				foreach (var g in dups)
				{
					DbBase albumObj = ObjectNullable(g.Key);
					var folders = g.Select(x =>
					{
						DbBase f = ObjectNullable(x.B);
						// Shows `<missing>` when an id resolves to nothing or to an object without
						// a name.
						return $"{x.B}:\"{(f as DbPhysical)?.Name ?? "<missing>"}\"";
					});
					Logger.Append(
						$"DUPLINKS album={g.Key} \"{(albumObj as DbPhysical)?.Name ?? "<missing>"}\"" +
						$" type={albumObj?.GetType().Name ?? "<missing>"}" +
						$" links={g.Count()} folders=[{string.Join(", ", folders)}]");
				}
			}
			catch (Exception e)
			{
				Logger.Append("DUPLINKS report failed: " + e);
			}
		}

		public IEnumerable<AlbumBase> Folder_GetAlbumsAllNested(Folder obj)
		{
			var ff = new List<AlbumBase>();
			ff.AddRange(Folder_AlbumsWithOutProtected(obj));
			// Descends only into folders that are not closed; the last `Except` drops closed
			// albums and duplicates from the collected list.
			foreach (Folder subFolder in Folder_FoldersAll(obj).Except(Safe_GetClosedObjectByType<Folder>()))
			{
				ff.AddRange(Folder_GetAlbumsAllNested(subFolder));
			}
			return ff.Except(Safe_GetClosedObjectByType<AlbumBase>());
		}

		public void Folder_EnsureCover(Folder f)
		{
			// The query is lazy, so `Contains`, `Count` and `First` each run the nested folder
			// walk again.
			IEnumerable<int> filesInFol = Folder_GetAlbumsAllNested(f).Where(x => x is PictureFileParent).SelectMany(x => PictureFileParent_FilesWithOutProtected(x as PictureFileParent)).Select(x => x.ObjID);
			// A cover already among the visible files is kept; otherwise the first visible file
			// becomes the cover, or 0 when none exist.
			if (!filesInFol.Contains(f.thambPicturyFile))
			{
				f.thambPicturyFile = filesInFol.Count() > 0 ? filesInFol.First() : 0;
			}
		}

		//==============================================
		//=================== Geo ======================
		//==============================================
		public List<PictureFile> Geo_GetGPSPhotos()
		{
			// A photo counts as geotagged only when the GPS block and both coordinates are
			// present.
			return GetPictureFiles_NotDeleted().Where(x => x.MetaDataArray.GPS != null && x.MetaDataArray.GPS.Latitude != null && x.MetaDataArray.GPS.Longitude != null).ToList();
		}

		public List<PictureFile> Geo_GetGPSNoPhotos()
		{
			return GetPictureFiles_NotDeleted().Where(x => x.MetaDataArray.GPS == null || x.MetaDataArray.GPS.Latitude == null || x.MetaDataArray.GPS.Longitude == null).ToList();
		}

		public List<PictureFile> Geo_GetIPTCPhotos()
		{
			return GetPictureFiles_NotDeleted().Where(x => x.MetaDataArray.IPTC != null && !x.MetaDataArray.IPTC.IsEmpty()).ToList();
		}
		public List<PictureFile> Geo_GetIPTCNoPhotos()
		{
			return GetPictureFiles_NotDeleted().Where(x => x.MetaDataArray.IPTC == null || x.MetaDataArray.IPTC.IsEmpty()).ToList();
		}
		/// <summary>
		/// Uses the same tests as the four queries above in one pass, so gpsYes + gpsNo and iptcYes
		/// + iptcNo both equal total.
		/// </summary>
		public void Geo_CountFiles(out int gpsYes, out int gpsNo, out int iptcYes, out int iptcNo, out int total)
		{
			List<PictureFile> allfiles = GetPictureFiles_NotDeleted();
			total = allfiles.Count;
			gpsNo = 0;
			gpsYes = 0;
			iptcNo = 0;
			iptcYes = 0;
			if (allfiles.Count > 0)
			{
				foreach (PictureFile file in allfiles)
				{
					if (file.MetaDataArray.GPS != null && file.MetaDataArray.GPS.Latitude != null && file.MetaDataArray.GPS.Longitude != null)
						gpsYes++;
					else
						gpsNo++;

					if (file.MetaDataArray.IPTC != null && !file.MetaDataArray.IPTC.IsEmpty())
						iptcYes++;
					else
						iptcNo++;

				}
			}
		}

		/// <summary>
		/// Matches coordinates by exact equality and returns null when no location has them.
		/// </summary>
		public Location Geo_FindLocation(GPSDecimal gps)
		{
			lock (PictureFilesContainer._syncRoot)
			{
				return _library.PictureFiles.locations.Values.FirstOrDefault(x => x.GPS.Latitude == gps.Latitude && x.GPS.Longitude == gps.Longitude);
			}
		}

		/// <summary>
		/// The index is updated under the lock before `LocationId` is overwritten, because the old
		/// id is needed to find the set to leave.
		/// </summary>
		public void Geo_BindLocationFile(Location loc, PictureFile pic)
		{
			lock (PictureFilesContainer._syncRoot)
			{
				if (pic.LocationId > 0 && pic.LocationId != loc.objID && _library.PictureFiles.index_LocationsFiles.TryGetValue(pic.LocationId, out var oldIx))
					oldIx.Remove(pic.objID);
				if (!_library.PictureFiles.index_LocationsFiles.TryGetValue(loc.objID, out var ix))
				{
					// The file set for a location is created on first use.
					ix = new HashSet<int>();
					_library.PictureFiles.index_LocationsFiles[loc.objID] = ix;
				}
				ix.Add(pic.objID);
			}
			pic.LocationId = loc.objID;
			// Location address fields are copied over the file's; a location without IPTC data
			// resets the file's IPTC to an empty object.
			if (loc.IPTC != null && !loc.IPTC.IsEmpty())
			{
				if (pic.MetaDataArray.IPTC == null)
					pic.MetaDataArray.IPTC = new MetaData_IPTC();
				pic.MetaDataArray.IPTC.City = loc.IPTC.City;
				pic.MetaDataArray.IPTC.Country = loc.IPTC.Country;
				pic.MetaDataArray.IPTC.ProvinceState = loc.IPTC.ProvinceState;
				pic.MetaDataArray.IPTC.SubLocation = loc.IPTC.SubLocation;
				pic.MetaDataArray.IPTC.LangCode = loc.IPTC.LangCode;
				pic.MetaDataArray.IPTC.CountryCode = loc.IPTC.CountryCode;
			}
			else
				pic.MetaDataArray.IPTC = new MetaData_IPTC();
		}

		public List<Location> Geo_GetLocations()
		{
			lock (PictureFilesContainer._syncRoot)
			{
				return _library.PictureFiles.locations.Values.ToList();
			}
		}

		/// <summary>
		/// по локациям и по времени создания последнего фотофайла
		/// </summary>
		/// <returns></returns>
		public Dictionary<DateTime, List<Location>> Geo_GetLocationsByDays()
		{
			// Keys each location by the date part of the newest `CreationTime` among its files, so
			// every listed location appears under exactly one day.
			Dictionary<DateTime, List<Location>> days = new Dictionary<DateTime, List<Location>>();
			List<(Location, List<int>)> snapshot;
			lock (PictureFilesContainer._syncRoot)
			{
				// Id sets are copied to lists under the lock, so file lookups run unlocked;
				// locations without files are skipped.
				snapshot = _library.PictureFiles.locations.Values
					.Select(x => (x, _library.PictureFiles.index_LocationsFiles.TryGetValue(x.objID, out var ix) ? ix.ToList() : null))
					.Where(x => x.Item2 != null && x.Item2.Count > 0)
					.ToList();
			}
			foreach ((Location loc, List<int> fileIds) in snapshot)
			{
				var files = fileIds.Select(x => ObjectNullable(x) as PictureFile).Where(x => x != null);
				// A location whose file ids no longer resolve is left out.
				if (files.Any())
				{
					DateTime maxDate = files.Max(x => x.CreationTime);
					if (!days.ContainsKey(maxDate.Date))
						days.Add(maxDate.Date, new List<Location>());
					days[maxDate.Date].Add(loc);
				}
			}
			return days;
		}

		public List<Location> Geo_GetLocations(string filter)
		{
			// Both sides are lower-cased for a case-insensitive substring match on any of four
			// address fields; a null filter throws here.
			filter = filter.ToLower();
			lock (PictureFilesContainer._syncRoot)
			{
				return _library.PictureFiles.locations.Values.Where(x => x.IPTC != null 
																		&& ((string.IsNullOrEmpty(x.IPTC.Country) == false && x.IPTC.Country.ToLower().Contains(filter)) 
																			|| (string.IsNullOrEmpty(x.IPTC.ProvinceState) == false && x.IPTC.ProvinceState.ToLower().Contains(filter)) 
																			|| (string.IsNullOrEmpty(x.IPTC.City) == false && x.IPTC.City.ToLower().Contains(filter)) 
																			|| (string.IsNullOrEmpty(x.IPTC.SubLocation) == false && x.IPTC.SubLocation.ToLower().Contains(filter)))).ToList();
			}
		}

		public List<Location> Geo_GetLocationsExact(string filter)
		{
			lock (PictureFilesContainer._syncRoot)
			{
				// Whole-value, case-sensitive match on any one of the same four fields.
				return _library.PictureFiles.locations.Values.Where(x => x.IPTC != null 
																			&& ((string.IsNullOrEmpty(x.IPTC.Country) == false && x.IPTC.Country.Equals(filter)) 
																				|| (string.IsNullOrEmpty(x.IPTC.ProvinceState) == false && x.IPTC.ProvinceState.Equals(filter)) 
																				|| (string.IsNullOrEmpty(x.IPTC.City) == false && x.IPTC.City.Equals(filter)) 
																				|| (string.IsNullOrEmpty(x.IPTC.SubLocation) == false && x.IPTC.SubLocation.Equals(filter)))).ToList();
			}
		}

		public List<PictureFile> Geo_GetFilesByLocations(List<Location> places)
		{
			HashSet<int> ht = new HashSet<int>(places.Select(x=>x.objID));
			List<int> ids;
			lock (PictureFilesContainer._syncRoot)
			{
				// `Distinct` keeps each file once even if its id appears under several requested
				// locations.
				ids = _library.PictureFiles.index_LocationsFiles
					.Where(x => ht.Contains(x.Key) && x.Value != null)
					.SelectMany(x => x.Value)
					.Distinct()
					.ToList();
			}
			return ids
				.Select(x => ObjectNullable(x) as PictureFile)
				.Where(x => x != null)
				.ToList();
		}


		public void Geo_Drop()
		{
			lock (PictureFilesContainer._syncRoot)
			{
				_library.PictureFiles.locations.Clear();
				_library.PictureFiles.index_LocationsFiles.Clear();
			}
			// Files are reset outside the lock, after both location maps are empty.
			_library.PictureFiles.files.ForEach(x => x.Value.LocationId = 0);
		}

		public List<Location> Geo_Get(PictureFile file)
		{
			return Geo_Get(new List<PictureFile> { file });
		}

		/// <summary>
		/// Все файлы, у которых есть привязка к указанной локации
		/// </summary>
		public List<PictureFile> Geo_GetFiles(Location loc)
		{
			List<int> ids;
			lock (PictureFilesContainer._syncRoot)
			{
				// A location with no index entry yields an empty list instead of null.
				ids = _library.PictureFiles.index_LocationsFiles.TryGetValue(loc.objID, out var ix)
					? ix.ToList()
					: null;
			}
			if (ids == null)
				return new List<PictureFile>();
			return ids
				.Select(x => ObjectNullable(x) as PictureFile)
				.Where(x => x != null)
				.ToList();
		}

		public List<Location> Geo_Get(List<PictureFile> files)
		{
			HashSet<int> ids = new HashSet<int>();
			foreach (PictureFile pic in files)
			{
				// A `LocationId` of 0 means no location; the hash set keeps each location once,
				// and its order, not the input order, sets the result order.
				if (pic.LocationId != 0)
					ids.Add(pic.LocationId);
			}

			if (ids.Count == 0)
				return new List<Location>();

			List<Location> res = new List<Location>(ids.Count);
			lock (PictureFilesContainer._syncRoot)
			{
				foreach (int id in ids)
				{
					// Ids with no stored location are skipped.
					if (_library.PictureFiles.locations.TryGetValue(id, out Location loc))
						res.Add(loc);
				}
			}
			return res;
		}
		#region geo
		public void Geo_RemoveLocations(IEnumerable<PictureFile> files)
		{
			lock (PictureFilesContainer._syncRoot)
			{
				foreach (PictureFile pf in files)
				{
					if (pf.LocationId > 0)
					{
						// Only the file-to-location binding is removed; the location stays in
						// `locations` even when it has no files left.
						if (_library.PictureFiles.index_LocationsFiles.TryGetValue(pf.LocationId, out var ix) && ix != null)
							ix.Remove(pf.objID);
						pf.LocationId = 0;
					}
				}
			}
		}

		internal void Del_Ndx_DiscriptionToPhysicalObject(DbPhysical obj)
		{
			// Removes the object's id from every inner index, but only when it has a description.
			if (obj.Description != null)
				_library.PictureFiles.index_DiscriptionToPhysicalObject.Values.ForEach(x => x.TryRemove(obj.ObjID, out _));
		}
		#endregion
	}
}
