/*
 * Base for deferred operations on the library. A constructor records its arguments, mostly as
 * integer object ids in InputParam, and Exec later turns them back into live objects through
 * Executor and performs the change. Executor must be assigned before Exec runs, because every
 * typed lookup and id-list conversion goes through it. The Convert_ObjectsToId overloads are used
 * at construction and the matching Convert_IdTo methods at execution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using uStorage.Data;

namespace uStorage.Command
{
    public abstract class BaseCommand
    {
        /// <summary>
        /// Object handed to the base constructor; only some subclasses read it, and most keep their
        /// inputs in InputParam instead.
        /// </summary>
        internal DbBase TargetObject;
        internal List<object> InputParam;
        [NonSerialized]
        internal Instance Library;
        [NonSerialized]
        internal InstanceExecutor Executor;
        internal abstract void Exec();
        [NonSerialized]
        volatile internal EventWaitHandle Completed = new EventWaitHandle(false, EventResetMode.ManualReset);

        public BaseCommand(DbBase obj = null)
        {
            this.TargetObject = obj;
        }

        /// <summary>
        /// Each typed lookup unboxes its argument as int, so a non-int entry throws
        /// InvalidCastException, while an object of another type yields null through the as-cast.
        /// </summary>
        internal DbPhysical DbPhysical(object o) {
            return Executor.Obj((int)o) as DbPhysical;
        }

        internal Event Event(object o)
        {
            return Executor.Obj((int)o) as Event;
        }
        internal SmartAlbum SmartAlbum(object o)
        {
            return Executor.Obj((int)o) as SmartAlbum;
        }
        internal LiveAlbum LiveAlbum(object o)
        {
            return Executor.Obj((int)o) as LiveAlbum;
        }
        internal Folder Folder(object o)
        {
            return Executor.Obj((int)o) as Folder;
        }
        internal Safe Safe(object o)
        {
            return Executor.Obj((int)o) as Safe;
        }
        internal PictureFile PictureFile(object o)
        {
            return Executor.Obj((int)o) as PictureFile;
        }
        internal Album Album(object o)
        {
            return Executor.Obj((int)o) as Album;
        }
        internal Face Face(object o)
        {
            return Executor.Obj((int)o) as Face;
        }
        internal uStorage.Data.Albums.AlbumBase AlbumBase(object o)
        {
            return Executor.Obj((int)o) as uStorage.Data.Albums.AlbumBase;
        }
        internal PictureFileParent PictureFileParent(object o)
        {
            return Executor.Obj((int)o) as PictureFileParent;
        }




        /// <summary>
        /// Maps objects to ObjID in list order and keeps duplicates, e.g. objects with ids 4, 4 and
        /// 9 give [4, 4, 9].
        /// </summary>
        internal List<int> Convert_ObjectsToId(List<TrashObject> list)
        {
            return list.Select(x => x.ObjID).ToList();
        }
        internal List<int> Convert_ObjectsToId(List<DbPhysical> list)
        {
            return list.Select(x => x.ObjID).ToList();
        }
        internal List<int> Convert_ObjectsToId(List<PictureFile> list)
        {
            return list.Select(x => x.ObjID).ToList();
        }
        internal List<int> Convert_ObjectsToId(List<Album> list)
        {
            return list.Select(x => x.ObjID).ToList();
        }
        internal List<int> Convert_ObjectsToId(List<Event> list)
        {
            return list.Select(x => x.ObjID).ToList();
        }


        /// <summary>
        /// Unlike the single-object helpers, these use direct casts, so an id that resolves to the
        /// wrong type throws InvalidCastException instead of giving null.
        /// </summary>
        internal List<DbPhysical> Convert_IdToDbPhysical(List<int> list)
        {
            return list.Select(x => (DbPhysical)(object)Executor.Obj(x)).ToList();
        }
        /// <summary>
        /// Picture files are resolved through GetPictureFileByID rather than Obj.
        /// </summary>
        internal List<PictureFile> Convert_IdToPictureFile(List<int> list)
        {
            return list.Select(x => Executor.GetPictureFileByID(x)).ToList();
        }
        internal List<Event> Convert_IdToEvents(List<int> list)
        {
            return list.Select(x => (Event)(object)Executor.Obj(x)).ToList();
        }
        internal List<Album> Convert_IdToAlbums(List<int> list)
        {
            return list.Select(x => (Album)(object)Executor.Obj(x)).ToList();
        }
        internal List<TrashObject> Convert_IdToTrashObjects(List<int> list)
        {
            return list.Select(x => (TrashObject)(object)Executor.Obj(x)).ToList();
        }


    }
}
