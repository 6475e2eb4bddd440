/*
 * Static shared holder of a sync object, a ClipboardMode value and a list of IThumbObject.
 */
using System.Collections.Generic;
using uCoreServices.Interfaces;

internal sealed partial class ThumbObjectStore
{
    public static object syncRoot;

    public static ClipboardMode cacheEntry;

    public static List<IThumbObject> thumbObjects = new List<IThumbObject>();
}
