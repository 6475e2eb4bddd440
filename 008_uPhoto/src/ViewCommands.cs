/*
 * Toolbar and view menu handlers. Three of them toggle panels by passing the negation of the
 * toolbar's current flag, and one starts a slideshow. Toolbar_ShowEditMenu gives apps their cached
 * icons, loads any that are missing and caches them by icon path, then publishes the edit menu
 * message.
 */
using System.Collections.Generic;
using Calretec.BusinessLogic;
using Windows.Graphics.Imaging;

internal sealed partial class ViewCommands
{
    #region Static Properties

    /// <summary>
    /// Icon cache keyed by IconPath. It is shared by every call and kept for the life of the
    /// process.
    /// </summary>
    private static Dictionary<string, SoftwareBitmap> iconsForStoreApps = new Dictionary<string, SoftwareBitmap>();

    #endregion Static Properties

    #region Static Methods

    internal static void Action_View_MyCollectionPanel()
    {
        GetMainWindow().Toolbar.ViewModel.ShowHideTreeview(!GetMainWindow().Toolbar.ViewModel.TreeView);
    }

    internal static void Action_View_KeywordsPanel()
    {
        GetMainWindow().Toolbar.ViewModel.ShowHideKeywords(!GetMainWindow().Toolbar.ViewModel.Keywords);
    }

    internal static void Action_View_InfoPanel()
    {
        GetMainWindow().Toolbar.ViewModel.ShowHideInfoPanel(!GetMainWindow().Toolbar.ViewModel.InfoPanel);
    }

    internal static void Toolbar_SlideShow()
    {
        ScreenHolders.StartSlideshow();
    }

    #endregion Static Methods

    internal static async void Toolbar_ShowEditMenu(List<AppHandler> apps)
    {
        // first, enrich the apps list with the icons to be shown in the menu
        foreach (var app in apps)
        {
            if (iconsForStoreApps.ContainsKey(app.IconPath))
            {
                app.Bitmap = iconsForStoreApps[app.IconPath];
            }
        }

        // if the icons are not loaded, lets load them
        await AppAssoc.LoadIconsForAppsAsync(apps);

        // now transfer loaded icons to dictionary of icons
        foreach (var app in apps)
        {
            // Only non-null bitmaps for paths not yet cached are added, so duplicate paths in the
            // list never make Add throw.
            if (!iconsForStoreApps.ContainsKey(app.IconPath) && app.Bitmap != null)
            {
                iconsForStoreApps.Add(app.IconPath, app.Bitmap);
            }
        }

        Messages.Instance.Publish(new ToolbarShowEditMenu(apps));
    }
}
