/*
 * Synchronizes a local WebAlbum with Flickr in two phases. Run reads the album's pictures from the
 * database and fetches remote photos, either from the album's photoset or, when NoSet is true,
 * from each mapped photo id. It compares both sides through MapPictureIdToFlickrPhotoId and builds
 * a list of Operation values without changing anything. RunPlan then executes that list through
 * IUploaderAPI, updating the map, the database and the local photo store as each operation
 * succeeds. Both phases read the map's links from local ObjIDs to Flickr photo ids and their
 * LocalPublishedDate, so a plan matches the map state that Run saw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uStorage;
using uStorage.Data;
using uStorage.Command;
using System.IO;
using uCoreServices;
using uCoreServices.IO;
using uPhoto;
using Emgu.CV;
using Logger = uCoreServices.Logger;

namespace Calretec.BusinessLogic.FlickrAPI
{
    public class FlickrUpdater
    {
        private WebAlbum album;

        IUploaderAPI _API;

        /// <summary>
        /// Run plans for the album given here, while RunPlan reads and updates the album passed to
        /// it.
        /// </summary>
        public FlickrUpdater(WebAlbum album, IUploaderAPI API)
        {
            this.album = album;
            this._API = API;
        }

        /// <summary>
        /// If any remote lookup throws, this returns SetNotExistsOnFlickr or FailedToOpenSet and
        /// leaves plan null. Otherwise it returns PlanIsPrepared with a plan that may be empty.
        /// supportReplace enables the replace pass, and compareBySizes only suppresses
        /// DownloadAndReplaceInAlbum within it.
        /// </summary>
        public PlanPrepareResult Run(bool compareBySizes, bool supportReplace, out IEnumerable<Operation> plan)
        {
            PlanPrepareResult result = PlanPrepareResult.None;
            plan = null;
            List<Operation> oplist;
            List<uStorage.Data.PictureFile> filelist = null;

            // The read session covers only the database query, and every remote call happens after
            // it is disposed.
            using (new DBSessionRead(DB.DBInstance))
            {
                filelist = DB.DBInstance.Executor.PictureFileParent_GetPictures(album); 
            }

            var remote_photos = new List<IRemotePhoto>();

            if (!album.NoSet)
            {
                try
                {
                    // The result is discarded; the call only proves the set can be opened before
                    // its photos are listed.
                    var dummy = _API.GetPhotoSetInfo(album.FlickrSetId);
                }
                catch (Exception e)
                {
                    string str = string.Format("Не удалось открыть фотосет по ID {0} ; попробуйте отменить и пересоздать выгрузку ({1})", album.FlickrSetId, e.ToString());
                    Logger.Logger.Append(str);
                    result = PlanPrepareResult.SetNotExistsOnFlickr;
                    return result;
                }

                IEnumerable<IPhotoInfo> D = null;
                try
                {
                    D = _API.GetPhotoSetPhotos(album.FlickrSetId);
                }
                catch (Exception e)
                {
                    string str = string.Format("Не удалось получить фотографии фотосета {0} ; обновление невозможно ({1})", album.FlickrSetId, e.ToString());
                    Logger.Logger.Append(str);
                    result = PlanPrepareResult.FailedToOpenSet;
                    return result;
                }

                // Each photo needs its own info call, and one failure aborts the whole
                // preparation, so nothing is planned against a partial remote list.
                foreach (var photo in D)
                {
                    try
                    {
                        remote_photos.Add(_API.PhotosGetInfo(photo.PhotoId));
                    }
                    catch (Exception e)
                    {
                        string str = string.Format("Не удалось открыть фотографию Flickr PID={0} ; обновление невозможно ({1})", photo.PhotoId, e.ToString());
                        Logger.Logger.Append(str);
                        result = PlanPrepareResult.FailedToOpenSet;
                        return result;
                    }
                }                
            }
            else
            {
                // Without a set, the remote side is exactly the mapped photos, so webFilesNotLocal
                // is always empty in this mode.
                foreach (var D in album.MapPictureIdToFlickrPhotoId.Keys)
                {
                    try
                    {
                        remote_photos.Add(_API.PhotosGetInfo(album.MapPictureIdToFlickrPhotoId[D].PhotoId));
                    }
                    catch (Exception e)
                    {
                        string str = string.Format("Не удалось открыть фотографию Flickr PID={0} ; обновление невозможно ({1})", album.MapPictureIdToFlickrPhotoId[D].PhotoId, e.ToString());
                        Logger.Logger.Append(str);
                        result = PlanPrepareResult.FailedToOpenSet;
                        return result;
                    }
                }                
            }

            // existing_pids are the ids found remotely, and linked_pids are the ids the map links
            // to local pictures.
            var existing_pids = remote_photos.Select(p => p.PhotoId);
            var linked_pids = album.MapPictureIdToFlickrPhotoId.Values.Select(p => p.PhotoId);
            
            // These are remote photos that no map entry points to.
            IEnumerable<IRemotePhoto> webFilesNotLocal = remote_photos.Where(p => !linked_pids.Contains(p.PhotoId));
            
            // These are local pictures with no live remote counterpart: first those whose mapped
            // id was not found remotely, then those with no map entry. For example, picture 7
            // mapped to id X, with X missing from existing_pids, falls in the first part.
            IEnumerable<uStorage.Data.PictureFile> extraLocalFiles =
                filelist.Where(p => album.MapPictureIdToFlickrPhotoId.ContainsKey(p.ObjID) && !existing_pids.Contains(album.MapPictureIdToFlickrPhotoId[p.ObjID].PhotoId))
                .Concat(
                filelist.Where(p => !album.MapPictureIdToFlickrPhotoId.ContainsKey(p.ObjID))
                );

            // Pictures linked on both sides are paired with their map entry, and only these are
            // candidates for replacement in either direction.
            var toRefresh = filelist.Where(
                    p => album.MapPictureIdToFlickrPhotoId.ContainsKey(p.ObjID) && existing_pids.Contains(album.MapPictureIdToFlickrPhotoId[p.ObjID].PhotoId)
                    ).Select(fi => new Tuple<PictureFile, FlickrPhotoInfo>(fi, album.MapPictureIdToFlickrPhotoId[fi.ObjID]));


            oplist = new List<Operation>();

            foreach (var file in extraLocalFiles)
            {
                // A picture that was never published (no entry, or LocalPublishedDate still
                // MinValue) is uploaded. One published before but no longer found remotely is
                // removed from the album. The two conditions are complementary, so each file gets
                // exactly one operation.
                if (!album.MapPictureIdToFlickrPhotoId.ContainsKey(file.ObjID) || album.MapPictureIdToFlickrPhotoId[file.ObjID].LocalPublishedDate == DateTime.MinValue)
                {
                    oplist.Add(new Operation() { PictureFile = file, Operator = OperationType.AddToFlickr });
                }
                if (album.MapPictureIdToFlickrPhotoId.ContainsKey(file.ObjID) && album.MapPictureIdToFlickrPhotoId[file.ObjID].LocalPublishedDate != DateTime.MinValue)
                {
                    oplist.Add(new Operation() { PictureFile = file, Operator = OperationType.RemoveFromAlbum });
                }
            }

            foreach (var fp in webFilesNotLocal)
            {
                // Album times are converted to UTC to match the remote dates. A remote-only photo
                // uploaded after PublishedTime is pulled into the album. One uploaded at or before
                // LastUpdatedTime is deleted from Flickr. One after LastUpdatedTime but not after
                // PublishedTime gets no operation.
                if (fp.DateUploaded > album.PublishedTime.ToUniversalTime())
                {
                    oplist.Add(new Operation() { FlickrPhoto = fp, Operator = OperationType.DownloadAndAddToAlbum });
                }
                else if (fp.DateUploaded <= album.LastUpdatedTime.ToUniversalTime())
                {
                    oplist.Add(new Operation() { FlickrPhoto = fp, Operator = OperationType.RemoveFromFlickr });
                }
            }

            if (supportReplace)
            {
                foreach (var pair in toRefresh)
                {
                    // First cannot fail, because toRefresh only holds pairs whose photo id occurs
                    // in remote_photos.
                    var fp = remote_photos.Where(p => p.PhotoId == pair.Item2.PhotoId).First();
                    // A local file written or created after its last publish is re-uploaded only
                    // if Flickr has not changed the photo since then. If both sides changed, no
                    // upload is planned.
                    if
                    (
                        pair.Item1.LastWriteTime.ToUniversalTime() > pair.Item2.LocalPublishedDate.ToUniversalTime()
                        || pair.Item1.CreationTime.ToUniversalTime() > pair.Item2.LocalPublishedDate.ToUniversalTime()
                    )
                    {
                        if (fp.DateLastUpdated <= pair.Item2.LocalPublishedDate.ToUniversalTime())
                        {
                            oplist.Add(new Operation() { FlickrPhoto = fp, PictureFile = pair.Item1, Operator = OperationType.ReplaceOnFlickr });
                        }
                    } 
                    
                    // This condition excludes the ReplaceOnFlickr one, so a pair gets at most one
                    // operation. For example, LocalPublishedDate 10:00 UTC and DateLastUpdated
                    // 11:00 UTC give DownloadAndReplaceInAlbum.
                    if (!compareBySizes && fp.DateLastUpdated > pair.Item2.LocalPublishedDate.ToUniversalTime())
                    {
                        oplist.Add(new Operation() { FlickrPhoto = fp, PictureFile = pair.Item1, Operator = OperationType.DownloadAndReplaceInAlbum });
                    }
                }
            }

            plan = oplist;
            return PlanPrepareResult.PlanIsPrepared;
        }

        /// <summary>
        /// Operations run in plan order. Each failure branch breaks only out of the switch, so
        /// later operations still run. res stays None when all succeed; otherwise it ends as the
        /// last failure status written, so an early AbortedAtFirstRequest can become
        /// FailedAtLeastOnce.
        /// </summary>
        public PlanExecutionResult RunPlan(IEnumerable<Operation> plan, WebAlbum album)
        {
            PlanExecutionResult res = PlanExecutionResult.None;
            IRemotePhoto lastSentPhoto = null;
            foreach (var op in plan)
            {
                switch (op.Operator)
                {
                    case OperationType.AddToFlickr:
                        // Pictures that came from Flickr are uploaded with Keep_1600 instead of
                        // the album's resize setting.
                        var presize = album.Resize;

                        if (album.MapPictureIdToFlickrPhotoId.ContainsKey(op.PictureFile.ObjID) && album.MapPictureIdToFlickrPhotoId[op.PictureFile.ObjID].WasDownloadedFromFlickrAtLeastOnce)
                        {
                            presize = FlickrUploadResize.Keep_1600;
                        }
                        var uploaded_photo = _API.UploadPhoto(op.PictureFile, album.Privacy, presize, null, album.FlickrSetId);
                        if (uploaded_photo == null)
                        {
                            // A null result before any successful upload marks the run as aborted
                            // at the first request; after one, it counts as a single failure.
                            if (lastSentPhoto == null)
                            {
                                res = PlanExecutionResult.AbortedAtFirstRequest;
                            }
                            else
                            {
                                res = PlanExecutionResult.FailedAtLeastOnce;
                            }
                            break;
                        }

                        // This is kept only so that a later null upload counts as
                        // FailedAtLeastOnce rather than an abort.
                        lastSentPhoto = uploaded_photo;

                        // AddToFlickr is planned for unlinked and for never-published entries, so
                        // a never-published link is replaced by the new one.
                        album.MapPictureIdToFlickrPhotoId[op.PictureFile.ObjID] = new FlickrPhotoInfo() { PhotoId = uploaded_photo.PhotoId, LocalPublishedDate = uploaded_photo.DateLastUpdated.ToLocalTime()};
                        
                        // If adding to the set fails, the photo stays uploaded and mapped, and
                        // only res records the failure.
                        if (!album.NoSet)
                        {
                            try
                            {                                
                                _API.PhotosetsAddPhoto(uploaded_photo.PhotoId, album.FlickrSetId);
                            }
                            catch (Exception E)
                            {
                                string str = string.Format("Не удалось добавить фотографию {0} в фотосет {1} ({2})", uploaded_photo.PhotoId, album.FlickrSetId, E.ToString());
                                Logger.Logger.Append(str);
                                res = PlanExecutionResult.FailedAtLeastOnce;
                            }
                        }
                        break;

                    case OperationType.ReplaceOnFlickr:
                        // This applies the same resize override as AddToFlickr.
                        var presize2 = album.Resize;
                        if (album.MapPictureIdToFlickrPhotoId.ContainsKey(op.PictureFile.ObjID) && album.MapPictureIdToFlickrPhotoId[op.PictureFile.ObjID].WasDownloadedFromFlickrAtLeastOnce)
                        {
                            presize2 = FlickrUploadResize.Keep_1600;
                        }
                        // The existing Flickr id is passed, and on success only the map entry's
                        // LocalPublishedDate changes while its PhotoId is kept.
                        var uploaded_photo2 = _API.UploadPhoto(op.PictureFile, album.Privacy, presize2, op.FlickrPhoto.PhotoId, null);
                        if (uploaded_photo2 == null)
                        {
                            res = PlanExecutionResult.FailedAtLeastOnce;
                            break;
                        }

                        // The indexer finds an entry because ReplaceOnFlickr is planned only from
                        // toRefresh, whose pictures all have map entries.
                        var A = album.MapPictureIdToFlickrPhotoId[op.PictureFile.ObjID];
                        // Storing Flickr's update time makes the next Run see the pair as
                        // unchanged: equal times fail both strict later-than checks.
                        A.LocalPublishedDate = uploaded_photo2.DateLastUpdated.ToLocalTime();
                        break;

                    case OperationType.RemoveFromFlickr:
                        var result = _API.RemovePhoto(op.FlickrPhoto.PhotoId);
                        if (result)
                        {
                            // The map entry is found by value. When none matches, FirstOrDefault
                            // yields a default pair with Key 0, which is treated as no entry.
                            var wrappedDict2 = album.MapPictureIdToFlickrPhotoId.Where(pair => pair.Value.PhotoId == op.FlickrPhoto.PhotoId);
                            var kvp2 = wrappedDict2.FirstOrDefault();

                            if (kvp2.Key != 0)
                            {
                                album.MapPictureIdToFlickrPhotoId.Remove(kvp2.Key);
                            }
                        }
                        else
                        {
                            res = PlanExecutionResult.FailedAtLeastOnce;
                        }
                        break;

                    case OperationType.RemoveFromAlbum:
                        // The picture is detached from the album in the database, then its map
                        // entry is dropped.
                        DB.DBInstance.ExecCommand(new PictureFileParent_DelPictureFile(album, op.PictureFile));
                        if (album.MapPictureIdToFlickrPhotoId.ContainsKey(op.PictureFile.ObjID))
                        {
                            album.MapPictureIdToFlickrPhotoId.Remove(op.PictureFile.ObjID);
                        }
                        break;

                    // Both download operations share this path, and the replace variant also drops
                    // the old picture once the new one is imported.
                    case OperationType.DownloadAndReplaceInAlbum: // through add operation
                    case OperationType.DownloadAndAddToAlbum:
                        // The local store and the album's folder are prepared before downloading,
                        // because the download writes straight to this path.
                        uCoreServices.FileImporter.FirstSetupLocalStore();
                        string dirPath = Path.Combine(Settings.ProjectSettings.DB.LocalPhotoStorePath, album.StorageFolderName);
                        if (!Directory.Exists(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }
                        // The file takes the remote photo's Filename inside the album's storage
                        // folder.
                        var filename = op.FlickrPhoto.Filename;

                        var path = Path.Combine(dirPath, filename);
                        var status = _API.DownloadPhoto(path, op.FlickrPhoto.PhotoId);

                        if (status)
                        {
                            // File dates are set to Flickr's last-update time before import. That
                            // way the times read back by SetFileTimeAttributes match
                            // LocalPublishedDate, and the next Run plans no re-upload.
                            FileAttribs attr = new FileAttribs();
                            attr.Changed = op.FlickrPhoto.DateLastUpdated.ToLocalTime();
                            attr.Created = op.FlickrPhoto.DateLastUpdated.ToLocalTime();

                            FileSystem.SetFileDates(attr, path);

                            PictureFile new_file = null;

                            new_file = uCoreServices.FileImporter.ImportOneFile_SilentNoChecks(path);
                            // When import returns null, the album and map stay unchanged for this
                            // operation and res is not set.
                            if (new_file != null)
                            {
                                new_file.SetFileTimeAttributes(path);
                                new DbPhysical_SetName(new_file, op.FlickrPhoto.Title).Execute();

                                DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFile(album, new_file));

                                // Add throws if the ObjID is already mapped.
                                // WasDownloadedFromFlickrAtLeastOnce makes any later upload of
                                // this picture use Keep_1600.
                                album.MapPictureIdToFlickrPhotoId.Add(new_file.ObjID, new FlickrPhotoInfo() { PhotoId = op.FlickrPhoto.PhotoId, LocalPublishedDate = op.FlickrPhoto.DateLastUpdated.ToLocalTime(), WasDownloadedFromFlickrAtLeastOnce = true });
                                // The old picture is removed only after the new one is linked, so
                                // a failed download or import keeps it in place.
                                if (op.Operator == OperationType.DownloadAndReplaceInAlbum)
                                {
                                    album.MapPictureIdToFlickrPhotoId.Remove(op.PictureFile.ObjID);
                                    DB.DBInstance.ExecCommand(new PictureFileParent_DelPictureFile(album, op.PictureFile));
                                }
                            }
                        }
                        break;
                }
            }

            // This is set whatever the outcome, and the next Run uses it to pick which remote-only
            // photos to delete from Flickr.
            album.LastUpdatedTime = DateTime.Now;

            return res;
        }
    }
}
