/*
 * Reads thumbnail data with GetTumbnailArray(1), or adds a byte array through Thumbnail_Add and
 * saves immediately; non-byte[] input passes null.
 */
using uStorage;
using uStorage.Command;

using static uStorage.DB;

namespace Calretec.UI.Controller;

internal class StoreProxy
{
    public object Proxy_GetThumbnail()
    {
        return DBInstance.Executor.GetTumbnailArray(1);
    }

    public void Proxy_SetThumbnail(object o)
    {
        DBInstance.ExecCommand(new Thumbnail_Add(o as byte[]));
        DBInstance.sSaveDB();
    }
}
