/*
 * Makes a face the cover of a person after checking, in order, that the face exists, belongs to
 * the person and is in the person's Faces list. Any failed check throws before the cover is
 * changed.
 */
using System;
using System.Collections.Generic;
using uStorage.Command;
using uStorage.Data;

public class Person_SetCover : BaseCommand
{
    public Person_SetCover(Person p, int objId)
    : base(null)
    {
        InputParam = new List<object>() { p, objId };
    }

    internal override void Exec()
    {
        Person person = InputParam[0] as Person;
        int faceId = Convert.ToInt32(InputParam[1]);
        // Setting the current cover again returns at once and skips the checks.
        if (person.CoverFaceId == faceId)
        {
            return;
        }

        Face face;
        if (!Executor.Library.PictureFiles.faces.TryGetValue(faceId, out face))
        {
            throw new InvalidOperationException("Face for cover does not exist in DB");
        }

        if (face.PersonId != person.ObjID)
        {
            throw new InvalidOperationException("Face for cover does not belong to this person");
        }

        if (!person.Faces.Contains(faceId))
        {
            throw new InvalidOperationException("Face for cover does not appear in Faces list");
        }

        person.CoverFaceId = faceId;
    }
}
