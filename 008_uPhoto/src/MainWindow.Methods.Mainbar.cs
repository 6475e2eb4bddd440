using System.Linq;
using System.Windows.Media.Imaging;
using uCoreServices.Jobs;
using uPhoto.Settings;
using uStorage.Data;

internal static partial class ThumbnailRotation {
	/// <summary>Toolbarbutton clicks</summary>
	internal static void Toolbar_Rotate(Rotation rotation) {
		// Sort by display position before filtering so the job gets photos in display order; anything
		// but a photo is dropped, so the cast to PictureFile only sees photos.
		var pictures = uCoreServices.DataContext.Instance.Selection
			.OrderBy(p => p.Index)
			.Where(p => p.DBObject is PictureFile)
			.Select(p => (PictureFile)p.DBObject)
			.ToList();

		// The rotation runs as a background job rather than on the click handler.
		var job = new RotatePhotosJob();
		job.Items = pictures;
		job.Direction = rotation;
		JobManager.Instance.Start(job);
	}

	internal static async void Toolbar_Settings() => await ActionHandlers.Action_Settings(SettingTypeEnum.Apps, AccountType.None);
}
