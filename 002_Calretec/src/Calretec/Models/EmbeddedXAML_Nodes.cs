/*
 * Plain data holders for the library tree. PersistentNodes keeps named references to fixed tree
 * nodes. The Node_* classes extend Node_Virtual, Node_Base or Node_PlaceBase with the result data
 * a node shows, such as counts, file lists and thumbnail content. None of the classes has logic or
 * initializers, so every reference field starts null and every Count starts at zero until code
 * elsewhere assigns them.
 */
using System.Collections.Generic;
using uStorage.Data;
using uCoreServices;
using System.Xml.Serialization;
using uStorage;
using FlickrNet;
using uCoreServices.Interfaces;
using uStorage.ViewModel;
using uCoreServices.TreeView;

namespace Calretec.Models
{
    //Для совместимости с вызывающим кодом, создан вместо full-проекта (трансляция Maintenance)
    public class PersistentNodes
    {
        /// <summary>
        /// Each lib_ field is set independently, and nothing here links them to one another or
        /// enforces a tree structure, so reading one before it is assigned gives null.
        /// </summary>
        public TreeNodeBase lib_Root;
        public TreeNodeBase lib_LIBRARY;
        public TreeNodeBase lib_ALBUMS;
        public TreeNodeBase lib_DEVICES;
        public TreeNodeBase lib_WEB;
        public TreeNodeBase lib_MEDIATYPES;
        public TreeNodeBase lib_Photos;
        public TreeNodeBase lib_Events;
        public TreeNodeBase lib_Faces;
        public TreeNodeBase lib_Places;
        public TreeNodeBase lib_Protected;
        public TreeNodeBase lib_Dublicates;
        public TreeNodeBase lib_LastImport;
        public TreeNodeBase lib_Flagged;
        public TreeNodeBase lib_Favorites;
        public TreeNodeBase lib_Trash;
        public TreeNodeBase lib_Importing;
        public TreeNodeBase lib_ImportBrowser;
        public TreeNodeBase lib_FlickrAlbumsSet;
        public TreeNodeBase lib_GoogleAlbumsSet;
        public TreeNodeBase lib_SmugMugAlbumsSet;
        public TreeNodeBase lib_HDR;
        public TreeNodeBase lib_Panoramas;
        public TreeNodeBase lib_Portrait;
        public TreeNodeBase lib_Videos;
        public TreeNodeBase lib_Selfies;
        public TreeNodeBase lib_LongExposure;
        public TreeNodeBase lib_Screenshots;
        public TreeNodeBase lib_Instagram;
        public TreeNodeBase lib_RAW;
    }

    public class Node_KeywordsResult : Node_Virtual
    {
        public object PreviousObject;
        public int Count;
        public List<IThumbObject> Content;
    }

    public class Node_SearchResult : Node_Virtual
    {
        public object PreviousObject;
        /// <summary>
        /// Count is a separate field that is not derived from Files or Content, so code that
        /// changes the file list has to update it as well.
        /// </summary>
        public int Count;
        public string Value;
        public List<PictureFile> Files;
        public uPhoto.Controls.ThumbnailsSet Content;
    }

    public class Node_DuplicatesResult : Node_Virtual
    {
        public int Count;
        public List<IThumbObject> Photos;
    }

    public class Node_EventsGroup : Node_Base
    {
        public List<Event> events;
    }

    public class Node_Photos_ByPlaces : Node_PlaceBase
    {
        public List<PictureFile> Files;
        public bool Simple;
    }

    public class Node_Timeline : Node_Base
    {
        public int Count;
    }

}
