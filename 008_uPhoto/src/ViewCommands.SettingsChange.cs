/*
 * Redraws the library tree's web album nodes after the account settings change, doing nothing
 * until the current model and its node store exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calretec.Models;
using Calretec.UI;
using Calretec.WinUI.LibraryNavigation;
using uCoreServices;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;
using Tree = uPhoto.TR.Tree;

internal sealed partial class ViewCommands
{
    private static ApplicationModel GetMainWindow() => ApplicationModel.CurrentModel;

    /// <summary>After the accounts changed, the web album nodes are drawn again.</summary>
    internal static void ResumeCloudUploadsAfterSettingsChange()
    {
        ApplicationModel model = ApplicationModel.CurrentModel;
        // Without a model or a node store there is no tree to redraw, so it returns early.
        if (model?.NodeStore == null)
            return;
        model.LibraryNavigationModel?.Refresh();
    }
}
