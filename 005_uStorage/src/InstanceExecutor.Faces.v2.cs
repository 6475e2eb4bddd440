/*
 * Keeps faces, the persons that group them, and each picture file's face metadata in step within
 * the in-memory library, and also updates the search index when faces are deleted or all are
 * removed. Face_MoveFaceToPerson is the shared step behind renaming, merging and moving faces: it
 * detaches a face from its current person, attaches it to the target, and rewrites the file's
 * metadata entry. Most bulk operations finish with Faces_PersonsCleanup, which drops persons left
 * without faces and re-picks covers that point at faces the person no longer owns. Cover choice
 * runs through Faces_PersonEnsureCover, which uses Person_GetCoverCandidate's ranking unless the
 * user picked a cover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GraphicProcessor;
using uCoreServices.Logger;
using uStorage.Data;
using uStorage.ViewModel;

namespace uStorage
{
    public partial class InstanceExecutor
    {
        /// <summary>
        /// Deletes faces from their files, the search index, the faces map and every person. A
        /// person left with no faces is dropped only if it has no name, so named persons may
        /// survive with zero faces.
        /// </summary>
        public void Faces_Delete (IEnumerable <Face> faces, IEnumerable <PictureFile> files)
        {
            // Materialised once because the faces are walked twice and also used to build the id
            // set.
            var faceList = faces.ToList ();
            var deletedFaceIds = new HashSet <int> (faceList.Select (x => x.objID));

            faceList.ForEach (x =>
            {
                // A face whose file is not in the files map still gets removed from the index and
                // the faces map.
                if (_library.PictureFiles.files.TryGetValue (x.FileId, out var pictureFile))
                {
                    pictureFile.MetaDataArray.Faces.RemoveAll (y => y.FaceObjectId == x.objID);
                    pictureFile.Faces.Remove (x.objID);
                }
                // Each index removal runs inside its own search-index write scope.
                using (DB.SearchIndexWrite ()) IndexHost.Index.Remove ((ulong) x.ObjID);
            });

            faceList.ForEach (x =>
            {
                _ = _library.PictureFiles.faces.TryRemove (x.ObjID, out _);
            });

            // Iterates a snapshot because persons are removed from the map inside the loop.
            foreach (var person in _library.PictureFiles.persons.Values.ToList ())
            {
                person.Faces.RemoveWhere (x => deletedFaceIds.Contains (x));
                // Example: a person holding faces {5, 7}, with both deleted, ends up empty and is
                // removed if its name is empty; if it is named it stays.
                if (person.Faces.Count == 0 && string.IsNullOrEmpty (person.Name))
                {
                    _library.PictureFiles.persons.Remove (person.ObjID);
                }
            }
        }

        /// <summary>
        /// A userCoverId of 0, or an id that is not among the person's faces, falls through to the
        /// automatic path. A user-chosen cover sets UserCover, so later automatic runs replace it
        /// only when its face has left the person.
        /// </summary>
        public void Faces_PersonEnsureCover (Person person, int userCoverId = 0)
        {
            var allFaces = Faces_PersonGetAllFaces (person, false);
            var selectedUserCover = userCoverId == 0 ? null : allFaces.FirstOrDefault (x => x.Face.objID == userCoverId);

            if (selectedUserCover != null)
            {
                new Person_SetCover (person, selectedUserCover.Face.objID) { Executor = this, Library = Library }.Exec ();
                person.LargeCoverFileId = selectedUserCover.File.objID;
                person.UserCover = true;
                DBToBusinessLogic.PersonThumb (this, selectedUserCover);
            }
            else
            {
                var validCover = Person_GetCoverCandidate (person);
                var validCoverExists = allFaces.FirstOrDefault (x => x.Face.ObjID == person.CoverFaceId);

                // Replaces the cover when the candidate lies in a different file and the cover was
                // not user-chosen, or whenever the current CoverFaceId no longer matches any of
                // the person's faces.
                if (validCover != null && ((person.LargeCoverFileId != validCover.File.objID && !person.UserCover) || validCoverExists == null))
                {
                    new Person_SetCover (person, validCover.Face.objID) { Executor = this, Library = Library }.Exec ();
                    person.LargeCoverFileId = validCover.File.objID;
                    DBToBusinessLogic.PersonThumb (this, validCover);
                }
            }
        }

        /// <summary>
        /// A person with no faces never counts as lacking a cover. Otherwise it does when its cover
        /// face is not among its faces, or when a named person has no large cover file.
        /// </summary>
        public bool Faces_PersonLacksCover (Person person)
            => person.Faces.Count > 0 && (!person.Faces.Contains (person.CoverFaceId) || (!person.Unnamed && person.LargeCoverFileId == 0));

        // Sweep over every person that lacks a valid cover, reassigning a cover for each.
        // `shouldStop` is checked between iterations so callers can bound the work.
        public (int Examined, int Resolved) Faces_PersonsEnsureMissingCovers (Func <bool> shouldStop)
        {
            List <Person> queue;
            // The queue is a snapshot taken under a read session, so the per-person writes below
            // do not change what is iterated.
            using (new DBSessionRead (Db)) queue = _library.PictureFiles.persons.Values.Where (Faces_PersonLacksCover).ToList ();

            var resolved = 0;
            foreach (var person in queue)
            {
                // Checked before each person. Examined still reports the whole queue size even
                // when the loop stops early.
                if (shouldStop ()) break;

                try
                {
                    // Each person gets its own write session, and a failure is logged without
                    // stopping the rest of the sweep.
                    using (new DBSessionWrite (Db))
                    {
                        Faces_PersonEnsureCover (person);
                        // Counts a person only if it no longer lacks a cover, so a person with no
                        // usable candidate stays unresolved.
                        if (!Faces_PersonLacksCover (person)) resolved++;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Append ($"Creating the cover of the person {person.ObjID} failed: {ex}");
                }
            }

            return (queue.Count, resolved);
        }

        /// <summary>
        /// Ranks the person's faces. It prefers pictures with the fewest faces, then higher EXIF
        /// orientation, then shorter shutter speed, then larger pixel area, then a lower bucket of
        /// the last Points5 value, then a face centre closest to (0.5, 0.5). Area example: W 0.2 ×
        /// 4000 × H 0.25 × 3000 / 100000 = 6. Bucket example: 0.93 × 100 / 20 floors to 4, while
        /// missing points count as 1, giving 5. The result is null when the person has no faces.
        /// </summary>
        internal FaceViewModel? Person_GetCoverCandidate (Person person) =>
            Faces_PersonGetAllFaces (person, false).OrderBy (x => x.MetaDataArray.Faces.Count)
                .ThenByDescending (x => x.MetaDataArray.EXIF_Orientation)
                .ThenBy (x => x.MetaDataArray.EXIF?.ShutterSpeed)
                .ThenByDescending (x => Convert.ToInt32 (x.Face.W * x.MetaDataArray.Width * x.Face.H * x.MetaDataArray.Height / 100_000f))
                .ThenBy (x => Convert.ToInt32 (Math.Abs (Math.Floor ((x.Face.Points5?.Length > 0 ? x.Face.Points5.Last () : (float) 1) * 100 / 20))))
                .ThenBy (x => Math.Sqrt (Math.Pow (x.Face.X + x.Face.W / 2 - 0.5, 2) + Math.Pow (x.Face.Y + x.Face.H / 2 - 0.5, 2)))
                .FirstOrDefault ();

        /// <summary>
        /// Names are matched ordinally and case-sensitively, so "ann" does not match "Ann". It
        /// returns false and changes nothing when the matching person has a different FaceType.
        /// </summary>
        public bool Faces_RenameFaceToNew (Face face, string newName)
        {
            Face_GetClusterAndPerson (face, out var prevPerson);
            var person = _library.PictureFiles.persons.Values.FirstOrDefault (x => x.Name.Equals (newName, StringComparison.Ordinal));
            if (person == null)
            {
                // The face becomes the sole member of a new person with that name, which detaches
                // it from its previous person.
                Face_CreatePerson (face, newName, out _);
            }
            else
            {
                if (person.FaceType != face.FaceType)
                {
                    return false;
                }
                Face_MoveFaceToPerson (person, face, (PictureFile) Obj (face.FileId));
            }
            var metaFace = ((PictureFile) Obj (face.FileId)).MetaDataArray.Faces.FirstOrDefault (y => y.FaceObjectId == face.objID);
            if (metaFace != null)
            {
                metaFace.Name = newName;
            }

            Faces_PersonsCleanup ();
            return true;
        }

        /// <summary>
        /// Writes the name into the metadata entry of every face in the cluster, skipping faces
        /// that have no entry. It does not change the person's own Name.
        /// </summary>
        private void Faces_SetMetadataName (Person cluster, string name)
        {
            foreach (var fid in cluster.Faces)
            {
                var face = (Face) Obj (fid);
                var mdface = ((PictureFile) Obj (face.FileId)).MetaDataArray.Faces.FirstOrDefault (y => y.FaceObjectId == fid);
                if (mdface != null)
                {
                    mdface.Name = name;
                }
            }
        }

        // Second element indicates that target person has incompatible FaceType
        public Tuple <bool, bool> Faces_RenamePerson (Person person, string newName, bool allowMerge)
        {
            // An exact ordinal match; a person matching itself is treated as a plain rename.
            var targetPerson = _library.PictureFiles.persons.Values.FirstOrDefault (x => x.Name.Equals (newName, StringComparison.Ordinal));
            if (targetPerson == null || targetPerson == person)
            {
                person.Name = newName;
                Faces_SetMetadataName (person, newName);
                return Tuple.Create (false, false);
            }

            // Returns (false, true) with nothing changed when the two persons' face types differ.
            if (person.FaceType != targetPerson.FaceType)
            {
                return Tuple.Create (false, true);
            }

            if (!allowMerge)
            {
                throw new InvalidOperationException ("There is another person with target name and merge is not allowed");
            }

            // Iterates a copy, because each move removes the face from person.Faces.
            person.Faces.ToList ().ForEach (x =>
            {
                Face_MoveFaceToPerson (targetPerson, (Face) Obj (x), (PictureFile) Obj (((Face) Obj (x)).FileId));
            });
            Faces_DeletePerson (person);
            Faces_SetMetadataName (targetPerson, newName);
            // The merged faces may bring a better candidate, and the target's cover may need
            // reassigning.
            Faces_PersonEnsureCover (targetPerson);

            Faces_PersonsCleanup ();
            return Tuple.Create (true, false);
        }

        /// <summary>
        /// Persons are removed first, so the cover pass only sees persons that still have faces.
        /// </summary>
        internal void Faces_PersonsCleanup ()
        {
            // Faces_PersonsCleanup should be called after any batch database operation affecting faces and persons
            _library.PictureFiles.persons.Values.Where (x => !x.Faces.Any ()).ForEach (x => _library.PictureFiles.persons.Remove (x.ObjID));
            _library.PictureFiles.persons.Values.Where (x => !x.Faces.Contains (x.CoverFaceId)).ForEach (x => Faces_PersonEnsureCover (x));
        }

        /// <summary>
        /// Returns named Dnn_512 persons whose name starts with the query, ignoring case, sorted by
        /// name. An empty query returns all of them.
        /// </summary>
        public List <Person> GetPeople (string query) =>
            _library.PictureFiles.persons.Values.Where (x => x.Name != null && ((x.Name.StartsWith (query, StringComparison.OrdinalIgnoreCase)) || string.IsNullOrEmpty (query)) && x.FaceType == FaceType.Dnn_512).OrderBy (x => x.Name).ToList ();

        /// <summary>
        /// Writes the new face's id back into the metadata entry f, so the caller's f is changed.
        /// The entry is added to the file only if no entry already carries that id, and the face id
        /// is added to file.Faces.
        /// </summary>
        private Face Face_CreateFace (MetaData_Face f, PictureFile file, FaceSource source)
        {
            var face = Fabric.ConstructFace ();
            face.Source = source;
            face.H = f.H;
            face.W = f.W;
            face.X = f.X;
            face.Y = f.Y;
            face.Origin = f.Origin;
            f.FaceObjectId = face.objID;
            face.FaceType = f.FaceType;
            face.iOSFaceId = f.iOSFaceId;
            face.FileId = file.objID;
            var mdArray = file.MetaDataArray;
            // Creates the list if it is missing, so the Any check below can run.
            mdArray.Faces ??= [];
            if (!file.MetaDataArray.Faces.Any (x => x.FaceObjectId == f.FaceObjectId))
            {
                file.MetaDataArray.Faces.Add (f);
            }
            file.Faces.Add (face.objID);
            return face;
        }

        public void Face_CreatePerson (MetaData_Face f, PictureFile file, FaceSource source, out Person person, out Face face)
        {
            face = Face_CreateFace (f, file, source);
            face.DnnRecognized = true;
            // f.FaceObjectId already holds the new face's id here, because Face_CreateFace
            // assigned it. This overload neither sets face.PersonId nor goes through
            // Face_MoveFaceToPerson.
            person = Fabric.ConstructPerson (f.FaceObjectId, f?.Name ?? string.Empty);
        }

        public void Face_CreatePerson (Face face, string name, out Person person)
        {
            // PersonId is cleared before the move; the move then sets it to the new person.
            face.PersonId = 0;
            person = Fabric.ConstructPerson (face.objID, name);
            Face_MoveFaceToPerson (person, face, (PictureFile) Obj (face.FileId));
        }

        public void Faces_HidePerson (FaceViewModel model)
        {
            // Only flags the person as hidden; no faces or persons are removed.
            model.Person.State = FaceState.Hidden;
        }

        /// <summary>
        /// When not confirmed, it returns model.Person untouched. When confirmed, no faces are
        /// moved here: the current person's metadata takes the hypothesis name, both covers are
        /// refreshed, and the model then points at the hypothesis person.
        /// </summary>
        public Person Faces_ConfirmSuggestion (FaceViewModel model, bool confirmed)
        {
            if (confirmed)
            {
                if (!string.IsNullOrEmpty (model.HypothesisPerson.Name))
                {
                    Faces_SetMetadataName (model.Person, model.HypothesisPerson.Name);
                }
                Faces_PersonEnsureCover (model.Person);
                Faces_PersonEnsureCover (model.HypothesisPerson);
                Faces_PersonsCleanup ();
                model.Person = model.HypothesisPerson;
            }
            return model.Person;
        }

        public Face Face_CreateNewFaceInPerson (MetaData_Face f, PictureFile file, Person person, FaceSource source)
        {
            var result = Face_CreateFace (f, file, source);
            result.DnnRecognized = true;
            result.PersonId = person.ObjID;
            person.Faces.Add (result.objID);
            // The face with the largest H × W, the new face included, becomes the cover. This path
            // does not update LargeCoverFileId.
            var optimalFace = person.Faces.Select (x => (Face) Obj (x)).OrderByDescending (x => x.H * x.W).FirstOrDefault ();
            new Person_SetCover (person, optimalFace.objID) { Executor = this, Library = Library }.Exec ();
            return result;
        }

        public void Face_MoveFaceToPerson (Person destPerson, Face face, PictureFile file)
        {
            // Looks only at persons other than the destination. SingleOrDefault throws if more
            // than one of them lists the face, so a face id must belong to at most one such
            // person.
            var currPerson = _library.PictureFiles.persons.Values.SingleOrDefault (x => x.Faces.Contains (face.objID) && x != destPerson);
            if (currPerson != null)
            {
                if (currPerson != destPerson)
                {
                    currPerson.Faces.Remove (face.objID);
                    // An emptied source person is removed by cleanup. Otherwise its cover is
                    // re-checked, since the moved face may have been that cover.
                    if (currPerson.Faces.Count == 0)
                    {
                        Faces_PersonsCleanup ();
                    }
                    else
                    {
                        Faces_PersonEnsureCover (currPerson);
                    }
                }
            }
            destPerson.Faces.Add (face.objID);
            face.PersonId = destPerson.objID;

            // Moving a face into a person lifts that person's rejection of it. A new set is
            // assigned rather than mutating the existing one.
            if (destPerson.RejectedFaces?.Contains (face.objID) == true)
            {
                HashSet <int> rejected = [.. destPerson.RejectedFaces];
                rejected.Remove (face.objID);
                destPerson.RejectedFaces = rejected;
            }

            // Zero entries: a manual, confirmed Dnn_512 entry is created from the face geometry.
            // One entry: it is renamed. More than one: the first is kept and renamed, and the rest
            // are removed; for example, three entries for id 42 leave one.
            var metaFaceCount = file.MetaDataArray.Faces.Count (x => x.FaceObjectId == face.objID);
            if (metaFaceCount == 0)
            {
                var metaFace = new MetaData_Face
                {
                    FaceObjectId = face.objID,
                    FaceType = FaceType.Dnn_512,
                    Origin = FaceOrigin.Manual,
                    State = GraphicProcessor.FaceState.Confirmed,
                    H = face.H,
                    W = face.W,
                    X = face.X,
                    Y = face.Y,
                    Name = destPerson.Name,
                };
                file.MetaDataArray.Faces.Add (metaFace);
            }
            else if (metaFaceCount == 1)
            {
                file.MetaDataArray.Faces.Single (x => x.FaceObjectId == face.objID).Name = destPerson.Name;
            }
            else
            {
                var mdf = file.MetaDataArray.Faces.First (x => x.FaceObjectId == face.objID);
                _ = file.MetaDataArray.Faces.RemoveAll (x => x.FaceObjectId == face.objID && x != mdf);
                mdf.Name = destPerson.Name;
            }
        }

        internal void Faces_PersonMerge (Person person, List <Person> other)
        {
            // Takes the longest name among the given persons, for example "Alice" over "Al". It is
            // applied only if the surviving person has no name, and an empty list yields null,
            // which leaves the name as it is.
            var name = other.OrderByDescending (x => x.Name.Length).Select (x => x.Name).FirstOrDefault ();
            if (!string.IsNullOrEmpty (name) && string.IsNullOrEmpty (person.Name))
            {
                person.Name = name;
            }

            foreach (var o in other)
            {
                if (o != person)
                {
                    // Copied, because each move removes the id from o.Faces.
                    foreach (var fid in o.Faces.ToList ())
                    {
                        Face_MoveFaceToPerson (person, (Face) Obj (fid), (PictureFile) Obj (((Face) Obj (fid)).FileId));
                    }
                }
            }

            Faces_SetMetadataName (person, person.Name);
            Faces_PersonsCleanup ();
        }

        /// <summary>
        /// Like the person merge but with no renaming: every face of the other clusters moves into
        /// the target, and emptied persons are then cleaned up.
        /// </summary>
        public FaceViewModel Faces_ClustersMerge (FaceViewModel target, List <FaceViewModel> clusters)
        {
            foreach (var o in clusters)
            {
                if (o != target)
                {
                    foreach (var fid in o.Person.Faces.ToList ())
                    {
                        Face_MoveFaceToPerson (target.Person, (Face) Obj (fid), (PictureFile) Obj (((Face) Obj (fid)).FileId));
                    }
                }
            }
            Faces_PersonsCleanup ();
            return target;
        }

        public void Faces_MoveoutRejectedFaces (Dictionary <Person, List <Face>> rejectedFaces)
        {
            // Persons with empty lists are skipped. Each remaining person's rejected faces go to
            // one new unnamed person seeded with the first face.
            foreach (var pair in rejectedFaces.Where (x => x.Value.Any ()))
            {
                Face_CreatePerson (pair.Value.First (), string.Empty, out var personNew);

                foreach (var face in rejectedFaces [pair.Key])
                {
                    Face_MoveFaceToPerson (personNew, face, (PictureFile) Obj (face.FileId));
                }

                // Records the moved ids as rejected by the source person, after the moves, so the
                // rejection stays on the source and not on the new person.
                var rejected = new HashSet <int> (pair.Key.RejectedFaces ?? []);
                rejected.UnionWith (rejectedFaces [pair.Key].Select (face => face.objID));
                pair.Key.RejectedFaces = rejected;

                Faces_PersonEnsureCover (pair.Key);
                Faces_SetMetadataName (personNew, string.Empty);
                Faces_PersonEnsureCover (personNew);
            }

            Faces_PersonsCleanup ();
        }

        public void Faces_MoveConfirmedFaces (Dictionary <Person, List <Face>> confirmed, Person target)
        {
            // Faces of persons whose FaceType differs from the target's are left where they are,
            // without notice.
            foreach (var pair in confirmed.Keys)
            {
                foreach (var face in confirmed [pair])
                {
                    if (pair.FaceType == target.FaceType)
                    {
                        Face_MoveFaceToPerson (target, face, (PictureFile) Obj (face.FileId));
                    }
                }
            }
            Faces_PersonsCleanup ();
            Faces_SetMetadataName (target, target.Name);
        }

        public void Faces_FilterProtectedFaces (List <FaceViewModel> input)
        {
            // A face is dropped when it appears in the metadata of any file from
            // Safe_GetAllClosedPictureFiles. Ids that resolve to no Face are ignored.
            var faces = new HashSet <Face> (Safe_GetAllClosedPictureFiles ().SelectMany (x => x.MetaDataArray.Faces.Select (y => y.FaceObjectId)).Select (x => ObjectNullable (x) as Face).Where (x => x != null));
            // Also drops faces that belong to picture files sitting in the trash.
            var trashed = new HashSet <int> (Trash_GetAllTrashObjects ().Select (x => Obj (x.DeletedObjectID)).OfType <PictureFile> ().SelectMany (x => x.MetaDataArray.Faces.Select (y => y.FaceObjectId)));
            _ = input.RemoveAll (x => faces.Contains (x.Face));
            _ = input.RemoveAll (x => trashed.Contains (x.Face.objID));
        }

        /// <summary>
        /// Clears face metadata on every file, removes all Face and Person objects from the object
        /// registry, replaces both maps, and resets the search index. Every file is then marked
        /// NonProcessed with its failure flag cleared.
        /// </summary>
        public void Faces_RemoveAllFaces ()
        {
            _library.Files.ForEach (x => x.MetaDataArray.Faces?.Clear ());
            // Face and Person objects are copied to lists first, because removing them from
            // listAllObjects while enumerating its values is not allowed.
            var faces = _library.listAllObjects.Values.OfType <Face> ().ToList ();
            var persons = _library.listAllObjects.Values.OfType <Person> ().ToList ();
            faces.ForEach (x => _library.listAllObjects.Remove (x.objID));
            persons.ForEach (x => _library.listAllObjects.Remove (x.objID));
            _library.PictureFiles.faces = new ();
            _library.PictureFiles.persons = [];

            IndexHost.Reset ();

            _library.Files.ForEach (x =>
            {
                x.FacesState = uCoreServices.Enumerations.FaceRecognitionState.NonProcessed;
                x.FacesFailedToProcess = false;
            });
        }
    }
}
