/*
 * Commands that each create one library object from a name. The constructor only stores its
 * arguments in InputParam. Exec runs later under the database write lock, reads them back, builds
 * the object through Executor.Fabric and puts it in returnValue, which DB.ExecCommand<T> hands
 * back to the caller. The three web-album commands also register the new album with
 * Executor.WebAlbum_AddToSet.
 */
using System.Collections.Generic;
using uStorage.Command;
using uStorage.Data;

public class Album_CreateNew : CommandWithReturnValue<Album>
{
    public Album_CreateNew(string name)
    : base(null)
    {
        InputParam = new List<object>() { name };
    }

    internal override void Exec()
    {
        // The album stored is the one Init returns; `as string` turns a non-string parameter into
        // null instead of throwing.
        Album album = Executor.Fabric.ConstructAlbum().Init(InputParam[0] as string);
        returnValue = album;
    }
}

public class Event_CreateNew : CommandWithReturnValue<Event>
{
    public Event_CreateNew(string name, string tag = null)
    : base(null)
    {
        InputParam = new List<object>() { name, tag };
    }

    internal override void Exec()
    {
        Event ev = Executor.Fabric.ConstructEvent();
        ev.Name = (string)InputParam[0];
        // The tag defaults to null, so InputParam[1] can be null, and the cast accepts that.
        ev.Tag = (string)InputParam[1];
        returnValue = ev;
    }
}

public class FlickrAlbum_CreateNew : CommandWithReturnValue<FlickrAlbum>
{
    public FlickrAlbum_CreateNew(string name)
    : base(null)
    {
        InputParam = new List<object>() { name };
    }

    internal override void Exec()
    {
        FlickrAlbum album = Executor.Fabric.ConstructFlickrAlbum(InputParam[0] as string);
        // If WebAlbum_AddToSet throws, returnValue stays unset and the exception goes to the
        // command runner.
        Executor.WebAlbum_AddToSet(album);
        returnValue = album;
    }
}

public class Folder_CreateNew : CommandWithReturnValue<Folder>
{
    public Folder_CreateNew(string name)
    : base(null)
    {
        InputParam = new List<object>() { name };
    }

    internal override void Exec()
    {
        Folder folder = Executor.Fabric.ConstructFolder(InputParam[0] as string);
        returnValue = folder;
    }
}

public class GoogleAlbum_CreateNew : CommandWithReturnValue<GoogleAlbum>
{
    public GoogleAlbum_CreateNew(string name)
    : base(null)
    {
        InputParam = new List<object>() { name };
    }

    internal override void Exec()
    {
        GoogleAlbum album = Executor.Fabric.ConstructGoogleAlbum(InputParam[0] as string);
        Executor.WebAlbum_AddToSet(album);
        returnValue = album;
    }
}

public class SmugMugAlbum_CreateNew : CommandWithReturnValue<SmugMugAlbum>
{
    public SmugMugAlbum_CreateNew(string name)
    : base(null)
    {
        InputParam = new List<object>() { name };
    }

    internal override void Exec()
    {
        SmugMugAlbum album = Executor.Fabric.ConstructSmugMugAlbum(InputParam[0] as string);
        Executor.WebAlbum_AddToSet(album);
        returnValue = album;
    }
}
