/*
 * Holds process-wide static state: a lockout flag, a cover cache, and a thread-safe map from each
 * collection type to an icon string and font.
 */
#pragma warning disable
using System.Collections.Concurrent;
using Microsoft.UI.Xaml.Media;
using uCoreServices.TreeView;

internal static partial class CollectionFontCache
{
    static bool _x_lockout = false;
    static readonly CoverCache _covers = new CoverCache();
    static readonly ConcurrentDictionary<CollectionType, (string icon, FontFamily font)> _fonts = new ConcurrentDictionary<CollectionType, (string, FontFamily)>();
}
