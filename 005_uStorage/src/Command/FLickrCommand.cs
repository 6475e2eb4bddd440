/*
 * Deletes web albums permanently: either one album by id, or every Flickr album that still has a
 * task attached, after stopping and emptying that task. Each command resets the cache once after
 * its deletions.
 */
using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

namespace uStorage.Command
{
    public class WebAlbum_Delete : BaseCommand
    {
        public WebAlbum_Delete(WebAlbum album) : base(null)
        {
            this.InputParam = new List<object>() { album.ObjID };
        }

        internal override void Exec()
        {
            WebAlbum mask = (WebAlbum)Executor.Obj((int)InputParam[0]);
            Executor.DelForever_Parent(mask);

            Executor.ResetCache(null);
            
        }
    }
    public class WebAlbum_DeletePendingFlickrAlbums : BaseCommand
    {
        public WebAlbum_DeletePendingFlickrAlbums() : base(null)
        {
            this.InputParam = new List<object>() { };
        }
        internal override void Exec()
        {
            // Only albums with a non-null Task count as pending; the query is lazy and is
            // evaluated by the loop below.
            var list = Executor.Flickr_GetAlbums().Where(x => x.Task != null);

            foreach (var webAlbum in list)
            {
                // The task is stopped, its picture lists are cleared and it is detached, and retry
                // is turned off, all before the album is deleted.
                webAlbum.Task.Running = false;
                webAlbum.Task.PicturesToPutInSet.Clear();
                webAlbum.Task.PicturesToUpload.Clear();
                webAlbum.Task.AllPictures.Clear();
                webAlbum.Task = null;
                webAlbum.HaveToRetry = false;

                Executor.DelForever_Parent(webAlbum);
            }

            Executor.ResetCache(null);
        }
    }

}
