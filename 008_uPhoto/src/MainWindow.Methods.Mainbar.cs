using System.Linq;
using System.Windows.Media.Imaging;
using uCoreServices.Jobs;
using uPhoto.Settings;
using uStorage.Data;

internal static partial class ThumbnailRotation {
	/// <summary>Toolbarbutton clicks</summary>
	internal static void Toolbar_Rotate(Rotation rotation) {
		// Sort by Order before filtering so the job gets photos in display order; folders are
		// dropped, so the cast to PictureFile only sees photos.
		var pictures = GetMainWindow().Selection
			.OrderBy(p => p.Order)
			.Where(p => p.IsFolder == false)
			.Select(p => (PictureFile)p.ThumbObject)
			.ToList();

		// The rotation runs as a background job rather than on the click handler.
		var job = new RotatePhotosJob();
		job.SetPictures(pictures);
		job.Direction = rotation;
		JobManager.Instance.Start(job);
	}

	internal static async void Toolbar_Settings() => await ActionHandlers.Action_Settings(SettingTypeEnum.Apps, AccountType.None);
}
