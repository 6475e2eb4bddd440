using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices;
using uCoreServices.Interfaces;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;

// Reloading the shown screen.

internal static partial class ViewChangeHandler
{
    /// <summary>Loads the content of the screen being shown again (after its object changed).</summary>
    internal static void HandleFolderSelection(bool keepSelection)
    {
        uState state = DataContext.Instance.CurrentState;
        List<IThumbObject> selected = keepSelection ? ThumbInfo.ConvertList(state.Selection) : null;
        AlbumSourceRegistry.Load(state);
        if (selected != null && selected.Count > 0)
            Messages.Instance.Publish(new ThumbnailsSetSelection(selected));
    }

    /// <summary>Redraws the panels beside the thumbnails and the thumbnails.</summary>
    internal static void RefreshPanels(bool reload)
    {
        if (reload)
            HandleFolderSelection(true);
        ApplicationModel.CurrentModel?.LibraryNavigationModel?.Refresh();
        Messages.Instance.Publish(new ThumbnailsViewRefresh());
    }
}
