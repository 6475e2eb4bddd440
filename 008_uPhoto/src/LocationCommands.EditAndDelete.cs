using System.Collections.Generic;
using uStorage.Data;

// Members LocationCommands, NavigationSubscriber and ActionHandlers' place actions use.

namespace Calretec.BusinessLogic.Enums
{
    /// <summary>Where a navigation message points the shell: the focused item or the map.</summary>
    public enum NavigationTo
    {
        None,
        Focus,
        Map
    }
}

namespace Calretec.BusinessLogic
{
    /// <summary>
    /// The navigation message's optional parts: the direction (focus or map), the page it opens
    /// (for example "MemoryCardBrowser") with that page's view model, and the drive it shows.
    /// </summary>
    public partial record NavigationToState
    {
        public Enums.NavigationTo Direction { get; init; }
        public string Page { get; init; }
        public object FleetViewModel { get; init; }
        public object Drive { get; init; }
    }
}

namespace uStorage.Data
{
    /// <summary>Where a picture's rating came from; Original is the rating read from the file.</summary>
    public enum Raiting
    {
        None = 0,
        Original = 1
    }

    public partial class PictureFile
    {
        /// <summary>Source of the metadata rating (a Raiting value); null when unknown.</summary>
        [ProtoBuf.ProtoIgnore]
        public int? Rating_MetaData_Raiting;
    }
}

internal static partial class LocationCommands
{
    /// <summary>Binds the edited location to every selected picture.</summary>
    internal static void OnDataContext_EditLocation(Location location)
    {
        using (var session = new uStorage.DBSessionWrite(uStorage.DB.DBInstance))
        {
            foreach (var thumb in uCoreServices.DataContext.Instance.Selection)
            {
                if (thumb.PictureFile != null)
                    uStorage.DB.DBInstance.Executor.Geo_BindLocationFile(location, thumb.PictureFile);
            }
        }
    }

    /// <summary>
    /// Deletes the pictures' place data: the IPTC place names (iptc) and/or the GPS position (gps);
    /// the pictures are taken out of their locations.
    /// </summary>
    internal static void DeleteGPS(List<PictureFile> pictures, bool iptc, bool gps)
    {
        using (var session = new uStorage.DBSessionWrite(uStorage.DB.DBInstance))
        {
            foreach (PictureFile pf in pictures)
            {
                if (pf == null || pf.MetaDataArray == null)
                    continue;
                if (gps)
                    pf.MetaDataArray.GPS = null;
                if (iptc)
                    pf.MetaDataArray.IPTC = null;
            }
            uStorage.DB.DBInstance.Executor.Geo_RemoveLocations(pictures.FindAll(pf => pf != null));
        }
    }
}
