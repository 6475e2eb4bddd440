/*
 * Queries and repairs the face-recognition data held in the library's PictureFiles store, which
 * keeps maps of files, faces and persons plus link tables. FixLinksToMissingFiles removes link,
 * path and face-id entries that point at objects no longer in those maps, so the query methods can
 * look ids up directly. The query methods turn person face-id sets and file face-id sets into
 * FaceViewModel lists, and most of them pass the result through Faces_FilterProtectedFaces.
 * Several methods build a set of DeletedObjectID values from TrashObject elements so that trashed
 * files are left out.
 */
using GraphicProcessor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using uCoreServices.Logger;

using uStorage.Data;
using uStorage.ViewModel;
namespace uStorage
{
    public partial class InstanceExecutor
    {
        internal void FixLinksToMissingFiles()
        {

            // Each query is materialised with ToList before the removals, so the collection is not
            // changed while it is being enumerated.
            Library.PictureFiles.linksPictureFiles.Where(x => Library.PictureFiles.files.ContainsKey(x.Key.FileId) == false).ToList().ForEach(x => _ = Library.PictureFiles.linksPictureFiles.TryRemove(x.Key, out _));
            Library.links.RemoveAll(x => x.Type == LinkType.Safe_To_DbBase && x.GetB(this) is PictureFile && Library.PictureFiles.files.ContainsKey(x.B) == false);
            // Null RejectedFaces and null MetaDataArray.Faces are replaced with empty collections,
            // so later code can enumerate or filter them without null checks.
            _library.elements.Where(x => x is Person).Cast<Person>().Where(x => x.RejectedFaces == null).ToList().ForEach(x => x.RejectedFaces = []);
            _library.PictureFiles.files.Where(x => x.Value.MetaDataArray.Faces == null).ToList().ForEach(x => x.Value.MetaDataArray.Faces = []);






            // A picture link is bad when its ParentId does not resolve to a PictureFileParent,
            // including when it resolves to nothing.
            var badLinks = Library.PictureFiles.linksPictureFiles.Where(x => ObjectNullable(x.Key.ParentId) is PictureFileParent == false).ToList();
            if (badLinks.Any())
            {
                uCoreServices.Logger.Logger.Append($"== removed {badLinks.Count} items from links that are not picture parent");
            }
            badLinks.ForEach(x => _ = Library.PictureFiles.linksPictureFiles.TryRemove(x.Key, out _));












            // Only Link_Event_To_EventSet rows are checked, and a row is bad when its A side no
            // longer resolves to an Event.
            var badEventLinks = Library.links.Where(x => x is Link_Event_To_EventSet && x.GetA(this) is Event == false).ToList();
            if (badEventLinks.Any())
            {
                uCoreServices.Logger.Logger.Append($"== removed {badEventLinks.Count} Link_Event_To_EventSet rows pointing at a missing Event");
            }

            badEventLinks.ForEach(x => Library.links.Remove(x));



            foreach (var p in _library.PictureFiles.persons.Values)
            {
                // Drops face ids from each person that no longer exist in the faces map, so later
                // lookups by face id find an entry.
                _ = p.Faces.RemoveWhere(x => _library.PictureFiles.faces.ContainsKey(x) == false);
            }



            // Removes path entries whose stored file id is no longer in the files map.
            Library.PictureFiles.constr_FilePath.Where(x => Library.PictureFiles.files.ContainsKey(x.Value) == false).ToList().ForEach(x => _ = Library.PictureFiles.constr_FilePath.Remove(x.Key, out _));
        }



        /// <summary>
        /// Returns only named persons that have at least one face.
        /// </summary>
        public List<Person> Faces_GetPersons()
        {
            return _library.PictureFiles.persons.Values.Where(x => string.IsNullOrEmpty(x.Name) == false && x.Faces.Count > 0).ToList();

        }
        public List<Person> Faces_GetPersonsWithUnnamed()
        {
            return _library.PictureFiles.persons.Values.Where(x => x.Faces.Count > 0).ToList();

        }
        /// <summary>
        /// With skipHidden false the state filter lets every person through. With skipNamed true,
        /// only unnamed persons of FaceType.Manual are kept.
        /// </summary>
        public List<Person> Faces_GetClusters(bool skipHidden, bool skipNamed)
        {
            if (skipNamed)
            {
                return _library.PictureFiles.persons.Values.Where(x => x.State == FaceState.Default || skipHidden == false).Where(x => string.IsNullOrEmpty(x.Name) && x.FaceType == FaceType.Manual).ToList();
            }
            else
            {
                return _library.PictureFiles.persons.Values.Where(x => x.State == FaceState.Default || skipHidden == false).ToList();
            }


        }
        public Dictionary<Face, PictureFile> Faces_Cluster_GetFiles(Person cluster)
        {
            // Each face id in the cluster is resolved to its Face, and that face's FileId is
            // resolved to the owning PictureFile.
            var faces = cluster.Faces.ToDictionary(x => (Face)Obj(x), y => (PictureFile)Obj(((Face)Obj(y)).FileId));



            HashSet<int> trashHashSet = new();
            foreach (int id in _library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID))
            {
                trashHashSet.Add(id);
            }

            // Drops any face whose file's ObjID appears as a DeletedObjectID of a TrashObject.
            var filtered = faces
                .Where(x => trashHashSet.Contains(x.Value.ObjID) == false)
                .ToDictionary(x => x.Key, y => y.Value);
            return filtered;
        }

        /// <summary>
        /// Face ids missing from the faces map, and faces whose file is missing from the files map,
        /// are skipped. noFilter skips Faces_FilterProtectedFaces.
        /// </summary>
        public List<FaceViewModel> Faces_PersonGetAllFaces(Person person, bool noFilter = false)
        {
            List<FaceViewModel> faces = new();

            foreach (var item in person.Faces)
            {
                if (_library.PictureFiles.faces.ContainsKey(item))
                {
                    Face? face = (Face)Obj(item);
                    if (_library.PictureFiles.files.ContainsKey(face.FileId))
                    {
                        FaceViewModel? fvm = new(_library.PictureFiles.files[face.FileId], (Face)Obj(item))
                        { Person = person, ConfirmState = uCoreServices.Enumerations.ThumbConfirmation.Ok };
                        faces.Add(fvm);
                    }
                }


            }
            if (!noFilter)
            {
                Faces_FilterProtectedFaces(faces);
            }


            return faces;
        }

        internal void Faces_DeletePerson(Person p)
        {
            // noFilter is true so that protected faces are also collected and deleted with the
            // person.
            var faces = Faces_PersonGetAllFaces(p, true);

            HashSet<Face> facesToRemove = new(faces.Select(x => x.Face));
            // The id set is built before anything is removed, and is then used to strip these
            // faces from the metadata and face sets of each affected file.
            HashSet<int> facesID_hash = new(facesToRemove.Select(x => x.objID));

            List<PictureFile> affectedFiles = faces.Select(x => x.File).Distinct().ToList();


            facesToRemove.ForEach(x =>
             {
                 _ = _library.PictureFiles.faces.TryRemove(x.objID, out _);
                 // Each face is removed from the search index inside its own write scope.
                 using (SearchIndexHost.Scope scope = DB.SearchIndexWrite())
                     IndexHost.Index.Remove((ulong)x.objID);
             });

            affectedFiles.ForEach(x => x.MetaDataArray.Faces.RemoveAll(y => facesID_hash.Contains(y.FaceObjectId)));
            affectedFiles.ForEach(x => x.Faces.RemoveWhere(y => facesID_hash.Contains(y)));

            // The person itself is removed only after its faces and file references are gone.
            _ = _library.PictureFiles.persons.Remove(p.ObjID);
        }
        public Dictionary<Person, int> Faces_Persons_CountFaces()
        {
            return _library.PictureFiles.persons.ToDictionary(x => x.Value, y => y.Value.Faces.Count);
        }
        /// <summary>
        /// Returns a one-element list holding the given person.
        /// </summary>
        public List<Person> Faces_PersonGetAllClusters(Person person)
        {
            return [person];
        }
        /// <summary>
        /// Builds one view model per face in the map, with the file resolved from the face's FileId
        /// and ConfirmState Me. The list is then filtered for protected faces.
        /// </summary>
        public List<FaceViewModel> Faces_PersonModels(Dictionary<Face, Person> map)
        {
            var faces = map.Select(x => new FaceViewModel(
                    (PictureFile)Obj(x.Key.FileId),
                    x.Key)
            { Person = x.Value, ConfirmState = uCoreServices.Enumerations.ThumbConfirmation.Me })
                .ToList();




            Faces_FilterProtectedFaces(faces);

            return faces;
        }
        /// <summary>
        /// Returns one face per unnamed, non-hidden person that has faces: the one with the largest
        /// PixelArea among the faces that still exist and whose file exists.
        /// </summary>
        public List<FaceViewModel> Faces_GetAllUnknown()
        {
            List<FaceViewModel> results = new();

            foreach (var person in _library.PictureFiles.persons.Values.Where(x => (string.IsNullOrEmpty(x.Name) && x.Faces.Count > 0) == true && x.State != FaceState.Hidden))
            {
                Face face = null;
                foreach (var item in person.Faces.Select(x => (Face)Obj(x)))
                {
                    if (item is not null)
                    {
                        if (_library.PictureFiles.faces.ContainsKey(item.objID))
                        {
                            if (_library.PictureFiles.files.ContainsKey(item.FileId))
                            {
                                // The comparison is strictly greater, so on a tie the earlier face
                                // is kept. For example, areas 400, 900 and 900 keep the first 900.
                                if (face == null || item.PixelArea > face.PixelArea)
                                {
                                    face = item;
                                }
                            }
                        }

                    }
                }
                // A person is left out when none of its faces passed the checks.
                if (face != null)
                {
                    results.Add(new FaceViewModel((PictureFile)Obj(face.FileId), face) { Person = person, ConfirmState = uCoreServices.Enumerations.ThumbConfirmation.Ok });
                }



            }
            Faces_FilterProtectedFaces(results);

            return results;
        }
        public List<PictureFile> Faces_GetAllNotProcessedFiles()
        {
            HashSet<int> trashHashSet = new();
            foreach (int id in _library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID).Distinct())
            {
                trashHashSet.Add(id);
            }


            // A file qualifies when it is NonProcessed, its format is not Other, it has not failed
            // processing before, and it is not trashed.
            List<PictureFile> results = _library.PictureFiles.files.Values.Where(x => x.FacesState == uCoreServices.Enumerations.FaceRecognitionState.NonProcessed && x.FileFormat != uCoreServices.Enumerations.BinaryFormat.Other && x.FacesFailedToProcess == false && trashHashSet.Contains(x.objID) == false).ToList();
            return results;
        }
        public void Faces_GetAllNotProcessedFilesCount(out int totalCount, out int personsCount, out int notProcessed)
        {
            HashSet<int> trashHashSet = new();
            foreach (int id in _library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID).Distinct())
            {
                trashHashSet.Add(id);
            }


            // totalCount leaves out files in the Other format and trashed files, and personsCount
            // counts every person. notProcessed calls Faces_GetAllNotProcessedFiles, which builds
            // the trash set again.
            totalCount = _library.PictureFiles.files.Count(x => x.Value.FileFormat != uCoreServices.Enumerations.BinaryFormat.Other && trashHashSet.Contains(x.Value.objID) == false);
            personsCount = _library.PictureFiles.persons.Count;
            notProcessed = Faces_GetAllNotProcessedFiles().Count;
        }
        public (int withFaces, int unknown, int failed, int faces) Faces_Count()
        {
            // The tuple holds processed and non-processed non-Other files, failed files of any
            // format, and all faces. None of these counts exclude trashed files.
            return (
                _library.PictureFiles.files.Values.Count(x => x.FacesState == uCoreServices.Enumerations.FaceRecognitionState.Processed && (x.FileFormat != uCoreServices.Enumerations.BinaryFormat.Other)),
                _library.PictureFiles.files.Values.Count(x => x.FacesState == uCoreServices.Enumerations.FaceRecognitionState.NonProcessed && (x.FileFormat != uCoreServices.Enumerations.BinaryFormat.Other)),
                _library.PictureFiles.files.Values.Count(x => x.FacesFailedToProcess),
                _library.PictureFiles.faces.Count);
        }
        public List<FaceViewModel> Faces_Get(PictureFile file)
        {
            return Faces_Get([file]);
        }
        /// <summary>
        /// Returns one entry per person found among the files' faces, and each entry shows that
        /// person's cover face, which may come from a file outside the list. Persons whose cover
        /// face or cover file cannot be resolved are skipped.
        /// </summary>
        public List<FaceViewModel> Faces_GetDistinct(List<PictureFile> files)
        {
            List<FaceViewModel> faces = new();
            var distinctFiles = files.Distinct().ToList();

            foreach (var person in Faces_Get(distinctFiles).GroupBy(p => p.Person).ToList())
            {
                if (ObjectNullable(person.Key.CoverFaceId) is not Face coverFace)
                {
                    continue;
                }
                if (ObjectNullable(coverFace.FileId) is not PictureFile coverFile)
                {
                    continue;
                }
                faces.Add(new FaceViewModel(coverFile, coverFace)
                {
                    Person = person.Key,
                });
            }
            return faces;
        }
        public List<FaceViewModel> Faces_Get(List<PictureFile> files)
        {
            List<FaceViewModel> faces = new();

            // Face ids that do not resolve to a Face, hidden faces, and faces whose FileId does
            // not resolve to a PictureFile are dropped before the loop.
            foreach (var (Item1, Item2) in files.SelectMany(x => x.Faces).Select(x => ObjectNullable(x) as Face)
                .Where(x => x is not null && x.State != FaceState.Hidden)
                .Select(x => (Item1: x, Item2: ObjectNullable(x.FileId) as PictureFile))
                .Where(x => x.Item2 is not null)
                .ToList())
            {
                Face face = Item1;
                PictureFile file = Item2;

                if (ObjectNullable(face.PersonId) is not Person person)
                {
                    continue;
                }

                FaceViewModel fvm = new(file, face)
                {
                    Person = person,
                };

                // A face must be listed in its person's face set. When it is not, the method
                // throws InvalidOperationException.
                if (fvm.Person.Faces.Contains(face.ObjID) == false)
                {
                    throw new InvalidOperationException();
                }

                faces.Add(fvm);
            }

            Faces_FilterProtectedFaces(faces);

            return faces;
        }
        /// <summary>
        /// Searches the persons' face sets rather than using face.PersonId. It returns the first
        /// person that holds the face id, or null if no person holds it.
        /// </summary>
        public void Face_GetClusterAndPerson(Face face, out Person person)
        {
            person = _library.PictureFiles.persons.Values.FirstOrDefault(x => x.Faces.Contains(face.ObjID));
        }

    }
}
