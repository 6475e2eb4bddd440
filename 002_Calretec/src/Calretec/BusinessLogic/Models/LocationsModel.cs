/*
 * Location state: the title, the edit button's enabled state and its visibility (initially
 * collapsed) raise change notifications, while the lists, localized texts and CanChangeLocation
 * are plain fields.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;

namespace Calretec.BusinessLogic.Models
{
    public partial class LocationsModel : ObservableObject
    {
        [ObservableProperty] private string locationTitle;
        [ObservableProperty] private bool btnEditEnabled;
        [ObservableProperty] private Microsoft.UI.Xaml.Visibility btnEditVisibility = Microsoft.UI.Xaml.Visibility.Collapsed;

        public List<uStorage.Data.Location> locations;
        public List<GraphicProcessor.MetaData_GPS> gpsPoints;

        public string Multiple = uPhoto.TR.Places.Multiple_locations;
        public string AddALocationText = uPhoto.TR.Places.Add_a_Location;
        public bool CanChangeLocation;
    }
}
