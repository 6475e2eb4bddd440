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

// The screen layout and redraws after a tree node opens or a file changes; wallpaper; the slideshow
// check.

internal static partial class ThumbnailRotation
{
	/// <summary>
	/// Set up once the library is loaded: a photo whose file changed (rotated, its date adjusted)
	/// or whose faces were found is drawn again with its new data.
	/// </summary>
	internal static void SubscribeFileUpdates()
	{
		Messages.Instance.Observe<DataFlowFileUpdated>().Subscribe(_ => ApplicationModel.CurrentModel.RunOnUiThread(HandleThumbnailsShow));
		Messages.Instance.Observe<FacesRecognitionFileProcessed>().Subscribe(_ => ApplicationModel.CurrentModel.RunOnUiThread(HandleThumbnailsShow));
	}

	/// <summary>
	/// A node of the tree was opened: the screen layout follows what it holds and the menus are
	/// set for it.
	/// </summary>
	internal static void Action_FolderSelected(object node, object sender)
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		if (model == null)
			return;
		model.ScreenLayout = node switch
		{
			Node_Faces or Node_Faces_Unnamed or Person => uPhoto.ScreensLayout.Faces,
			Node_Duplicates or Node_DuplicatesResult => uPhoto.ScreensLayout.Duplicates,
			Node_Map or Node_PlaceBase => uPhoto.ScreensLayout.Places,
			Safe or Node_Protected => uPhoto.ScreensLayout.Protected,
			Node_Import or Node_ImportBrowser or Node_ImportProgress => uPhoto.ScreensLayout.Import,
			_ => uPhoto.ScreensLayout.Thumbnails
		};
		Menu.syncShowHideControls();
	}

	/// <summary>Redraws the thumbnails of the current screen with their new content.</summary>
	internal static void HandleThumbnailsShow()
	{
		Messages.Instance.Publish(new ThumbnailsViewRefreshWithThumbnails());
	}

	/// <summary>Loads the content of the shown object again.</summary>
	internal static void RefreshThumbnails(ThumbViewGL view, object selected)
	{
		AlbumSourceRegistry.Load(DataContext.Instance.CurrentState);
	}

	/// <summary>The tree's nodes are read again from the library (after safes opened or closed).</summary>
	internal static void ResetNodes()
	{
		ApplicationModel.CurrentModel?.LibraryNavigationModel?.RefreshDataSource();
	}

	/// <summary>Makes the photo the desktop wallpaper, filling the screen or fitting in it.</summary>
	internal static void UpdateDesktopWallpaper(bool fill, PictureFile picture)
	{
		NativeWallpaper.Set(DBInstance.Executor.Pic_FullFilePath(picture), fill ? NativeWallpaper.Style.Fill : NativeWallpaper.Style.Fit);
	}

	/// <summary>A slideshow needs photos on the screen.</summary>
	internal static bool ValidateContext4Show()
	{
		return DataContext.Instance.Thumbnails.Any(t => t.DBObject is PictureFile);
	}
}
