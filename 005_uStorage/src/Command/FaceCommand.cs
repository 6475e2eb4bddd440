/*
 * Commands for face and person data: removing faces, confirming or hiding suggestions, renaming,
 * choosing covers and merging people. Most store ids and resolve them at execution through Face,
 * PictureFile or Executor.Obj. Face_DeletePerson, Face_SuggestionDecision and Face_HideCluster
 * keep their arguments as references, the last two as FaceViewModel instances. Each Exec passes
 * its inputs to one Executor Faces_ method and, where the command declares a result, stores that
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uStorage.ViewModel;

namespace uStorage.Command
{
    public class Face_RemoveAllFaces : BaseCommand
    {
        public Face_RemoveAllFaces() : base(null) { }
        internal override void Exec()
        {
            Executor.Faces_RemoveAllFaces();
        }
    }

    public class Face_RemoveNestedFaces : CommandWithReturnValue<List<int>>
    {
        public Face_RemoveNestedFaces() : base(null) { }
        internal override void Exec()
        {
            // Returns the list of ints produced by Faces_RemoveNestedFaces.
            returnValue = Executor.Faces_RemoveNestedFaces();
        }
    }

    public class Face_RemoveFromFile : BaseCommand
    {
        public Face_RemoveFromFile(uStorage.Data.Face face, uStorage.Data.PictureFile file) : base(null)
        {
            InputParam = new List<object> { face.ObjID, file.ObjID };
        }

        internal override void Exec()
        {
            // The file is resolved from index 1 and the face from index 0, the reverse of the
            // constructor's order.
            var file = PictureFile(InputParam[1]);
            var face = Face(InputParam[0]);

            // Wraps the single face and the single file in one-element arrays for Faces_Delete.
            Executor.Faces_Delete(new uStorage.Data.Face[] { face }, new uStorage.Data.PictureFile[] { file });
        }
    }

    public class Face_DeletePerson : BaseCommand
    {
        public Face_DeletePerson(uStorage.Data.Person p) : base(null)
        {
            InputParam = new List<object> { p };
        }

        internal override void Exec()
        {
            var person = InputParam[0] as uStorage.Data.Person;
            Executor.Faces_DeletePerson(person);
        }
    }

    public class Face_SuggestionDecision : CommandWithReturnValue<uStorage.Data.Person>
    {
        public Face_SuggestionDecision(FaceViewModel model, bool confirmed) : base(null)
        {
            // The confirmed flag is passed through unchanged, and the resulting Person is
            // returned.
            InputParam = new List<object>() { model, confirmed };
        }

        internal override void Exec()
        {
            var model = (FaceViewModel)InputParam[0];
            var confirmed = (bool)InputParam[1];

            returnValue = Executor.Faces_ConfirmSuggestion(model, confirmed);
        }
    }

    public class Face_HideCluster : BaseCommand
    {
        public Face_HideCluster(FaceViewModel model) : base(null)
        {
            InputParam = new List<object>() { model };
        }

        internal override void Exec()
        {
            var model = (FaceViewModel)InputParam[0];
            Executor.Faces_HidePerson(model);
        }
    }

    public class PictureFile_RenameFaceToNew : CommandWithReturnValue<bool>
    {
        public PictureFile_RenameFaceToNew(uStorage.Data.Face face, string newName) : base(null)
        {
            InputParam = new List<object> { face.ObjID, newName };
        }

        internal override void Exec()
        {
            var face = Face(InputParam[0]);
            // ToString turns the stored name back into a string, so a null name throws
            // NullReferenceException here.
            string newName = InputParam[1].ToString(); //Do not do this at home.

            returnValue = Executor.Faces_RenameFaceToNew(face, newName);
        }
    }

    public class Faces_RenamePerson : CommandWithReturnValue<Tuple<bool, bool>>
    {
        /// <summary>
        /// allowMerge is the third entry and is unboxed as bool in Exec.
        /// </summary>
        public Faces_RenamePerson(uStorage.Data.Person person, string newName, bool allowMerge) : base(null)
        {
            InputParam = new List<object> { person.ObjID, newName, allowMerge };
        }

        internal override void Exec()
        {
            var person = (uStorage.Data.Person)Executor.Obj((int)InputParam[0]);
            string newName = InputParam[1].ToString(); //Do not do this at home.

            // Returns the pair of flags that Faces_RenamePerson gives for the new name.
            returnValue = Executor.Faces_RenamePerson(person, newName, (bool)InputParam[2]);

        }
    }

    public class Faces_PersonSetCover : BaseCommand
    {

        public Faces_PersonSetCover(uStorage.Data.Person person, uStorage.Data.Face cover) : base(null)
        {
            InputParam = new List<object>() { person.ObjID, cover.ObjID };
        }

        internal override void Exec()
        {

            var person = Executor.Obj((int)InputParam[0]) as uStorage.Data.Person;
            var face = Executor.Obj((int)InputParam[1]) as uStorage.Data.Face;

            // The cover is passed as the face's objID rather than as the face itself.
            Executor.Faces_PersonEnsureCover(person, face.objID);



        }
    }

    public class Faces_PersonMerge : BaseCommand
    {
        public Faces_PersonMerge(uStorage.Data.Person person, List<uStorage.Data.Person> other) : base(null)
        {
            // Other people are stored by objID in list order; in Exec, any id that does not
            // resolve to a Person becomes a null entry through the as-cast.
            InputParam = new List<object> { person.ObjID, other.Select(x => x.objID).ToList() };
        }

        internal override void Exec()
        {
            var person = Executor.Obj((int)InputParam[0]) as uStorage.Data.Person;
            var other = ((List<int>)InputParam[1]).Select(x => Executor.Obj(x) as uStorage.Data.Person).ToList();

            Executor.Faces_PersonMerge(person, other);
        }
    }
}
