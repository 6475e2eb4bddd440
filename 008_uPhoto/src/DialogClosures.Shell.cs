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

// The shell's hooks: the tree selection after a computed node, the thumbnail row spacing, the
// context-menu and load-failed subscriptions.

internal sealed partial class DialogClosures
{
	/// <summary>After the tree selection changed: the library tree shows no selection for a computed node.</summary>
	internal static void Action_TreeAfterSelection(object node, uState state)
	{
		if (node is Node_Virtual)
			ApplicationModel.CurrentModel?.LibraryNavigationModel?.Selection_Clear();
	}

	/// <summary>The space between thumbnail rows the view settings ask for.</summary>
	internal static int GetRowInterval()
	{
		var settings = uCoreServices.Settings.ProjectSettings?.ViewAndSorting;
		if (settings == null)
			return 0;
		int lines = (settings.Title ? 1 : 0) + (settings.Timestamp ? 1 : 0) + (settings.Description ? 1 : 0) + (settings.Keywords ? 1 : 0);
		return lines * 16;
	}

	/// <summary>
	/// Set up once the shell is built: a right click on the thumbnails or the image opens the context
	/// menu (Menu.ShowContextMenu), and a library that fails to open is shown on the content frame.
	/// </summary>
	internal static void InitShellSubscriptions()
	{
		Messages.Instance.Observe<ThumbnailsShowContextMenu>().Subscribe(m => Calretec.UI.Controller.Menu.ShowContextMenu(m.selectedThumbs, m.clickedThumb, m.sender, m.args, m.xamlContextMenu));
		Messages.Instance.Observe<DatabaseLoadFailed>().Subscribe(m => ApplicationModel.CurrentModel.RunOnUiThread(() => ApplicationModel.CurrentModel.Frame?.SetLibraryLoadFailed(m.message)));
	}
}
