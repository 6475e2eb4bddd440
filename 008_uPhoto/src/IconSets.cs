using System.Drawing;
using System.Resources;

// The program's icon resource sets the WinForms menus draw with (CalvazoViewModel keeps each as a
// WinFormsBridge resource manager). A set whose resources are not in the assembly gives no icons.

/// <summary>The "Icons_2" icon set.</summary>
internal static class IconProvider
{
    private static ResourceManager resources;

    internal static ResourceManager GetResources() => resources ??= new ResourceManager("uPhoto.Icons_2", typeof(IconProvider).Assembly);

    internal static Bitmap GetFacebookIcon() => IconSets.Get(GetResources(), "Facebook");

    internal static Bitmap GetFacebookTimelineIcon() => IconSets.Get(GetResources(), "FacebookTimeline");

    internal static Bitmap GetExportIcon() => IconSets.Get(GetResources(), "Export");
}

/// <summary>The "Icons_3" icon set.</summary>
internal static class IconSetLoader
{
    private static ResourceManager resources;

    internal static ResourceManager GetResources() => resources ??= new ResourceManager("uPhoto.Icons_3", typeof(IconSetLoader).Assembly);

    internal static Bitmap GetTwitterIcon() => IconSets.Get(GetResources(), "Twitter");
}

/// <summary>The icons of the context menus' items.</summary>
internal static class ContextItemsProvider
{
    private static ResourceManager resources;

    internal static ResourceManager GetResources() => resources ??= new ResourceManager("uPhoto.ContextItems", typeof(ContextItemsProvider).Assembly);

    internal static Bitmap GetEmailIcon() => IconSets.Get(GetResources(), "Email");

    internal static Bitmap GetPrintIcon() => IconSets.Get(GetResources(), "Print");

    internal static Bitmap GetWallpaperIcon() => IconSets.Get(GetResources(), "Wallpaper");
}

internal static class IconSets
{
    /// <summary>The named bitmap of a set, or null when the set or the name is missing.</summary>
    internal static Bitmap Get(ResourceManager resources, string name)
    {
        try
        {
            return resources.GetObject(name) as Bitmap;
        }
        catch (MissingManifestResourceException)
        {
            return null;
        }
    }
}
