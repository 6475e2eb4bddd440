using System.Collections.Generic;
using uCoreServices.Interfaces;

/// <summary>
/// The program's own clipboard of library objects (Cut, Copy, Paste): the objects, whether they
/// were cut or copied, and the object they were taken from (syncRoot).
/// </summary>
internal sealed partial class ThumbObjectStore
{
    internal enum ClipboardMode
    {
        None,
        Copy,
        Cut
    }

    internal static void SetClipboard(List<IThumbObject> items, ClipboardMode mode, object source)
    {
        thumbObjects = new List<IThumbObject>(items);
        cacheEntry = mode;
        syncRoot = source;
    }

    internal static void Clear()
    {
        thumbObjects = new List<IThumbObject>();
        cacheEntry = ClipboardMode.None;
        syncRoot = null;
    }
}
