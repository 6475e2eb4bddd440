using uCoreServices.TreeView;

namespace Calretec.Models
{
    // The navigation tree's fixed nodes (ApplicationModel holds one of each). Each is a marker the
    // tree node carries as its Tag; DataContext, uState and the views tell the screens apart by
    // these types.

    /// <summary>A node whose content is computed (search, keyword and duplicate results).</summary>
    public class Node_Virtual : Node_Base { }

    /// <summary>A node that shows a list of files.</summary>
    public class Node_FilesBase : Node_Base { }

    /// <summary>A node of the places (map) section.</summary>
    public class Node_PlaceBase : Node_Base { }

    /// <summary>A scene collection of the media types section.</summary>
    public class Node_MediaType : Node_Base { }

    /// <summary>The albums of an online account.</summary>
    public class Node_WebAlbums : Node_Base { }

    public class Node_Home : Node_Base { }
    public class Node_Info : Node_Base { }
    public class Node_Events : Node_Base { }
    public class Node_Years : Node_Base { }
    public class Node_Months : Node_Base { }
    public class Node_Faces : Node_Base { }
    public class Node_Faces_Unnamed : Node_Base { }
    public class Node_Favorites : Node_Base { }
    public class Node_Tagged : Node_Base { }
    public class Node_Trash : Node_Base { }
    public class Node_Protected : Node_Base { }
    public class Node_Last12 : Node_Base { }
    public class Node_LastImport : Node_Base { }
    public class Node_Import : Node_Base { }
    public class Node_ImportProgress : Node_Base { }
    public class Node_ImportBrowser : Node_Base { }
    public class Node_Photos_ByHolidays : Node_Base { }
    public class Node_Map : Node_PlaceBase { }

    public class Node_HDR : Node_MediaType { }
    public class Node_Panoramas : Node_MediaType { }
    public class Node_Portrait : Node_MediaType { }
    public class Node_Videos : Node_MediaType { }
    public class Node_Selfies : Node_MediaType { }
    public class Node_LongExposure : Node_MediaType { }
    public class Node_Screenshots : Node_MediaType { }
    public class Node_Instagram : Node_MediaType { }
    public class Node_RAW : Node_MediaType { }

    public class Node_Google : Node_WebAlbums { }
    public class Node_Flickr : Node_WebAlbums { }
    public class Node_SmugMug : Node_WebAlbums { }

    /// <summary>What the tree's add button creates.</summary>
    public enum Node_Add
    {
        NewAlbum,
        NewFolder,
        NewBoard,
        NewLiveCollection
    }
}
