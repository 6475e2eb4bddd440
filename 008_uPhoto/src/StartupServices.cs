using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.Notifications;
using Calretec.Models;
using Calretec.Services;
using Calretec.UI;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using uPhoto;
using uPhoto.Controls;
using uStorage.Data;
using static uStorage.DB;

// The members CalvazoViewModel calls at start and exit.

internal sealed partial class ShellActions
{
	/// <summary>
	/// InstanceExecutor.BuildFolderCover: a folder's cover made of the stored thumbnails of its
	/// first (at most four) items, two by two.
	/// </summary>
	internal static byte[] BuildFolderCover(List<DbBase> items) => BuildCover(items);

	/// <summary>
	/// InstanceExecutor.DefaultBuildVirtualFolderCover: a smart folder's cover made of its first
	/// sorted photos, laid out like a folder's.
	/// </summary>
	internal static byte[] BuildVirtualFolderCover(List<DbBase> items) => BuildCover(items);

	private static byte[] BuildCover(List<DbBase> items)
	{
		int size = BasicConstant.ThumbnailSize;
		List<DbBase> shown = (items ?? new List<DbBase>()).Take(4).ToList();
		// One item fills the cover; more share it in a two-by-two grid.
		int columns = shown.Count > 1 ? 2 : 1;
		int cell = size / columns;

		using Bitmap cover = new Bitmap(size, size);
		using (Graphics g = Graphics.FromImage(cover))
		{
			g.Clear(Color.Transparent);
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			for (int i = 0; i < shown.Count; i++)
			{
				using Stream stream = DBInstance.Executor.Thumbnails_GetThumbnail(shown[i]);
				if (stream == null)
					continue;
				using Image thumb = Image.FromStream(stream);
				// Cut to a square from the middle so every cell is filled.
				int side = Math.Min(thumb.Width, thumb.Height);
				Rectangle source = new Rectangle((thumb.Width - side) / 2, (thumb.Height - side) / 2, side, side);
				Rectangle target = new Rectangle(i % columns * cell, i / columns * cell, cell, cell);
				g.DrawImage(thumb, target, source, GraphicsUnit.Pixel);
			}
		}

		using MemoryStream ms = new MemoryStream();
		cover.Save(ms, ImageFormat.Png);
		return ms.ToArray();
	}
}

namespace uPhoto.Controls
{
	internal sealed partial class ThumbnailsProvider
	{
		/// <summary>At exit: nobody holds a thumbnail any more.</summary>
		internal void ReleaseAll()
		{
		}
	}

	internal sealed partial class ThumbnailLoader
	{
		/// <summary>
		/// Queues the objects' thumbnails for decoding in the background (ThumbsPipeline); loaded
		/// is told of each thumbnail queued. With no objects nothing is queued.
		/// </summary>
		internal static void Preload(List<IThumbObject> objects, Action<ThumbInfo> loaded)
		{
			foreach (IThumbObject obj in objects)
			{
				ThumbInfo thumb = ThumbInfo.CreateThumbInfoEmpty(obj, true);
				ThumbsPipeline.RasterBlock.Post(thumb);
				loaded?.Invoke(thumb);
			}
		}
	}
}

/// <summary>
/// The theme the drawn views (Theme.Current) follow: the theme the application runs in.
/// </summary>
internal static class ThemeLoader
{
	internal static void Load()
	{
		Microsoft.UI.Xaml.Application application = Microsoft.UI.Xaml.Application.Current;
		if (application != null)
			Calretec.WinUI.Theme.IsDark = application.RequestedTheme == Microsoft.UI.Xaml.ApplicationTheme.Dark;
	}
}

/// <summary>
/// Receives the library's notifications (NotificationBase: albums and live albums updated,
/// pictures added or removed) and shows their result: the tree's counts and covers, and the
/// thumbnails when the changed album is the one on screen.
/// </summary>
internal static class NotificationHub
{
	private static IDisposable subscription;

	internal static void Start()
	{
		subscription?.Dispose();
		subscription = Messages.Instance.Observe<NotificationBase>().Subscribe(OnNotification);
	}

	private static void OnNotification(NotificationBase notification)
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		if (model == null)
			return;

		object album = notification switch
		{
			Notification_LiveAlbumUpdated n => n.Album,
			Notification_LiveAlbum_PictureAdded n => n.Album,
			Notification_LiveAlbum_PicturesRemoved n => n.Album,
			_ => null
		};

		model.RunOnUiThread(() =>
		{
			model.LibraryNavigationModel?.Refresh();
			uState current = DataContext.Instance.CurrentState;
			if (album != null && current != null && Equals(current.SelectedObject, album))
				AlbumSourceRegistry.Load(current);
		});
	}
}

internal sealed partial class NavigationSubscriber
{
	/// <summary>Touches the class, so its subscription (the static constructor) is set up.</summary>
	internal static void Init()
	{
	}

	/// <summary>
	/// The shell told of a drive or medium added or removed (DeviceEventSubscriptions): the
	/// drives are read again, and the memory card browser keeps showing its drive.
	/// </summary>
	internal static void OnDevicesChanged()
	{
		DrivesManager drives = ApplicationModel.CurrentModel?.DriveWatcher;
		if (drives == null)
			return;
		drives.Refresh();
		if (browserView != null && driveNode != null && !drives.Drives.Values.Contains(driveNode))
			driveNode = null;
		ApplicationModel.CurrentModel.RunOnUiThread(() => ApplicationModel.CurrentModel.LibraryNavigationModel?.Refresh());
	}

	/// <summary>
	/// A drive of the tree was opened: a memory card browser is shown for it (the subscription
	/// above gives the new view the drive).
	/// </summary>
	internal static Calretec.WinUI.MemoryCardBrowser.McBrowserView OpenDrive(DriveNode node)
	{
		driveNode = node;
		var view = new Calretec.WinUI.MemoryCardBrowser.McBrowserView();
		Messages.Instance.Publish(new NavigationToState((uState)null) { Page = "MemoryCardBrowser", FleetViewModel = view, Drive = node });
		return view;
	}
}

/// <summary>
/// The drives and media the library tree shows: the shell sends the main window message 1126
/// (CalvazoViewModel.HandleMessage) when one is added or removed.
/// </summary>
internal sealed partial class DeviceEventSubscriptions
{
	/// <summary>The window message the shell's drive notices come with (WM_USER + 102).</summary>
	internal const int WM_DEVICECHANGED = 1126;

	private const int SHCNRF_InterruptLevel = 0x0001;
	private const int SHCNRF_ShellLevel = 0x0002;

	[StructLayout(LayoutKind.Sequential)]
	private struct SHChangeNotifyEntry
	{
		public IntPtr pidl;
		[MarshalAs(UnmanagedType.Bool)]
		public bool fRecursive;
	}

	[DllImport("shell32.dll", SetLastError = true)]
	private static extern uint SHChangeNotifyRegister(IntPtr hwnd, int fSources, ShellNotifications.SHCNE fEvents, uint wMsg, int cEntries, ref SHChangeNotifyEntry pshcne);

	[DllImport("shell32.dll")]
	private static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

	private static uint registration;

	internal static void Subscribe()
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		model.DriveWatcher ??= new DrivesManager();
		model.DriveWatcher.Refresh();

		if (registration != 0 || model.WindowHandle == 0 || !OperatingSystem.IsWindows())
			return;
		try
		{
			// The desktop (CSIDL 0), with everything below it.
			SHGetSpecialFolderLocation(IntPtr.Zero, 0, out IntPtr desktop);
			SHChangeNotifyEntry entry = new SHChangeNotifyEntry { pidl = desktop, fRecursive = true };
			registration = SHChangeNotifyRegister(model.WindowHandle, SHCNRF_InterruptLevel | SHCNRF_ShellLevel,
				ShellNotifications.SHCNE.SHCNE_DRIVEADD | ShellNotifications.SHCNE.SHCNE_DRIVEREMOVED | ShellNotifications.SHCNE.SHCNE_MEDIAINSERTED | ShellNotifications.SHCNE.SHCNE_MEDIAREMOVED,
				WM_DEVICECHANGED, 1, ref entry);
		}
		catch (Exception ex)
		{
			Logger.Append(ex.Message);
		}
	}
}

internal sealed partial class PersonFaceIndex
{
	/// <summary>
	/// Reads every person's faces into the index (personFaces) in the background; isLoaded tells
	/// when it is complete.
	/// </summary>
	internal static void Load()
	{
		Task.Run(() =>
		{
			try
			{
				using (new uStorage.DBSessionRead(DBInstance))
					foreach (Person person in DBInstance.Executor.Faces_GetPersons())
						personFaces[person] = DBInstance.Executor.Faces_PersonGetAllFaces(person);
				isLoaded = true;
			}
			catch (Exception ex)
			{
				Logger.Append(ex.Message);
			}
		});
	}
}

internal sealed partial class ThumbnailPipeline
{
	/// <summary>
	/// The library's background jobs start once it is loaded: the live albums' updater and the
	/// scheduled scan of the watched folders.
	/// </summary>
	internal static void StartJobs()
	{
		LiveAlbumUpdater ??= new Calretec.Jobs.LiveAlbum_Updater();
		LiveAlbumUpdater.Start();
		ScheduledScan ??= new ScheduledScanJob();
		ScheduledScan.Start();
	}
}
