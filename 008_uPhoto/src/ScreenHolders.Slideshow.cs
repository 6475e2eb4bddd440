/*
 * Starts the slideshow by navigating to a new state that keeps the current screen's selected
 * object and tree node but shows a SlideshowImageView over an ImageViewModel.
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

internal sealed partial class ScreenHolders
{
	/// <summary>
	/// Shows the photos of the current screen one by one, starting at the first selected one.
	/// </summary>
	internal static void StartSlideshow()
	{
		uState current = DataContext.Instance.CurrentState;
		// With nothing selected the screen's first thumbnail is used; on an empty screen the frame
		// becomes null.
		DataContext.Instance.CurrentFrame = current.Selection.FirstOrDefault() ?? current.Thumbs.FirstOrDefault();
		var state = new uState(current.SelectedObject, current.TreeNode);
		var viewModel = new Calretec.WinUI.ViewModels.ImageViewModel(state);
		state.ViewModel = viewModel;
		state.View = new SlideshowImageView(viewModel);
		AlbumSourceRegistry.Navigate(state);
	}
}
