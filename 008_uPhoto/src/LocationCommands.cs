/*
 * Lets the user edit or assign a location for the selected pictures through a modal form. Defaults
 * come from the database location of the first selected picture that has a LocationId. Failing
 * that, they come from the embedded GPS and IPTC metadata of a suitable picture. On OK, either the
 * loaded location or a newly constructed one gets the form's values, with coordinates truncated
 * and sources set to Manual. The result is then passed to OnDataContext_EditLocation.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Calretec.BusinessLogic;
using IThumbObject = uCoreServices.Interfaces.IThumbObject;

internal static partial class LocationCommands
{
	static LocationCommands()
	{
		Messages.Instance.Observe<NavigationToState>().Where(navi => navi.Direction == Calretec.BusinessLogic.Enums.NavigationTo.Focus).Subscribe(
			navi =>
			{
			});
		Messages.Instance.Observe<NavigationToState>().Where(navi => navi.Direction == Calretec.BusinessLogic.Enums.NavigationTo.Map).Subscribe(
			navi =>
			{
			});
	}
	internal static void EditOrAssignLocation(bool create)
	{
		uStorage.Data.Location location = null;

		// The IPTC object is created up front so the copy steps and the form always have one, even
		// when no source picture is found.
		var geodataDefault = new uStorage.Data.Location()
		{
			IPTC = new GraphicProcessor.MetaData_IPTC()
		};

		// This is a lazy query, so each FirstOrDefault below walks the current selection again.
		var pictures = uCoreServices.DataContext.Instance.Selection.Where(thb => thb.PictureFile != null)
											  .Select(thb => thb.PictureFile);
		{
			// take GPS-LocationInfo out of Database
			var pf = pictures.FirstOrDefault(pictureFile => pictureFile != null && pictureFile.LocationId != null);
			if (pf != null)
			{
				// The read session lives only for this single lookup, and location stays null when
				// no selected picture carries a LocationId.
				using (var session = new uStorage.DBSessionRead(uStorage.DB.DBInstance))
					location = uStorage.DB.DBInstance.Executor.Obj(pf.LocationId) as uStorage.Data.Location;

				geodataDefault.GPS = location.GPS;
				if (location.IPTC != null)
				{
					geodataDefault.IPTC.City = location.IPTC.City;
					geodataDefault.IPTC.Country = location.IPTC.Country;
					geodataDefault.IPTC.ProvinceState = location.IPTC.ProvinceState;
					geodataDefault.IPTC.SubLocation = location.IPTC.SubLocation;
				}
			}
			else
			{ // take LocationInfo from loaded MetaDataArray
				// A null rating counts as 0, and pictures rated Original are never used as a
				// source for the defaults.
				pf = pictures.FirstOrDefault(pictureFile => pictureFile != null && 
															pictureFile.MetaDataArray.GPS != null && 
															((pictureFile.Rating_MetaData_Raiting ?? 0) != (int)uStorage.Data.Raiting.Original));
				if (pf != null)
				{
					// The embedded GPS is converted to decimal form to match the GPS type of
					// Location.
					geodataDefault.GPS = pf.MetaDataArray.GPS.ToDecimal();
					if (pf.MetaDataArray.IPTC != null)
					{
						geodataDefault.IPTC.City = pf.MetaDataArray.IPTC.City;
						geodataDefault.IPTC.Country = pf.MetaDataArray.IPTC.Country;
						geodataDefault.IPTC.ProvinceState = pf.MetaDataArray.IPTC.ProvinceState;
						geodataDefault.IPTC.SubLocation = pf.MetaDataArray.IPTC.SubLocation;
					}
				}
			}
		}

		var form = new LocationEditForm();
		form.Location = geodataDefault;
		if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		{
			// When create is true, a new record is made even if a location was loaded, so the
			// loaded one is left as it was.
			if (create == true || location == null)
			{ // create new Location
				using (var session = new uStorage.DBSessionWrite(uStorage.DB.DBInstance))
					location = uStorage.DB.DBInstance.Executor.Fabric.ConstructLocation();
			}
			// Coordinates are trimmed to four decimal places through TruncateDecimal before being
			// stored.
			location.GPS = new GraphicProcessor.GPSDecimal()
			{
				Latitude = GraphicProcessor.MetaData_GPS.TruncateDecimal(form.Location.GPS.Latitude, 4),
				Longitude = GraphicProcessor.MetaData_GPS.TruncateDecimal(form.Location.GPS.Longitude, 4)
			};
			// Both sources are marked Manual because every value now comes from the form, not from
			// file metadata.
			location.GPSSource = uStorage.Data.GeoDataSource.Manual;
			location.IPTCSource = uStorage.Data.GeoDataSource.Manual;
			location.IPTC = new GraphicProcessor.MetaData_IPTC()
			{
				Country = form.Location.IPTC.Country,
				City = form.Location.IPTC.City,
				ProvinceState = form.Location.IPTC.ProvinceState,
				SubLocation = form.Location.IPTC.SubLocation
			};
			OnDataContext_EditLocation(location);
		}
	}
}
