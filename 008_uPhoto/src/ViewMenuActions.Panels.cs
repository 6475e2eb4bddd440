/*
 * Sets the right panel's width from the saved info panel width, and leaves it as it is when no
 * width is saved or no frame is shown.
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

internal sealed partial class ViewMenuActions
{
	/// <summary>The panels beside the thumbnails follow the view settings (the info panel's width).</summary>
	internal static void Panels_DockChange()
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		// Missing settings give 0, which the next check skips; a saved 320 becomes a 320-pixel
		// column.
		int width = uCoreServices.Settings.ProjectSettings?.InfoPanel?.Width ?? 0;
		if (model?.Frame != null && width > 0)
			model.Frame.Model.RightPanelWidth = new Microsoft.UI.Xaml.GridLength(width);
	}
}
