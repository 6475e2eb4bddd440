/*
 * Holds one group header of the thumbnail view: its texts, its storage object, its texture, its
 * layout rectangles, its collapse and visibility flags, and the ThumbInfo items listed under it.
 */
namespace uPhoto.Controls
{
    using GLGDIPlus;
    using System.Drawing;
    using uCoreServices.Interfaces;

    public class GroupInfo : IRenameableItem
    {
        public string Name;
        public string Date;
        public string Location;
        private IThumbObject _DBObject;
        public GLImage glImage;
        public int NativeY;
        public int Height;
        public Rectangle DrawRect;
        public RectangleF TextRectangle;
        public RectangleF SubTitleRectangle;
        public RectangleF TriangleRectangle;
        public bool IsVisible;
        public bool IsCollapsed;
        public string SortingKey;
        public bool SymbolicFont;
        public bool Favorited;
        /// <summary>
        /// Starts as an empty list from the constructor, so items can be added without a null
        /// check.
        /// </summary>
        public System.Collections.Generic.List<ThumbInfo> Thumbnails;

        public GroupInfo()
        {
            System.Collections.Generic.List<ThumbInfo> list = new System.Collections.Generic.List<ThumbInfo>();
            this.Thumbnails = list;
        }

        /// <summary>
        /// Read-only view of DBObject.
        /// </summary>
        public IThumbObject GetDBObject =>
            this.DBObject;

        public IThumbObject DBObject
        {
            get => 
                this._DBObject;
            set => 
                this._DBObject = value;
        }
    }
}
