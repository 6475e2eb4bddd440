namespace uPhoto.Controls
{
    public partial class ThumbViewGL
    {
        /// <summary>
        /// What lies under a point of the grid (FillContentThumbs): the thumbnail whose frame or
        /// caption holds it, and which part of it, or the group header part that holds it.
        /// </summary>
        internal sealed class ThumbInfosss
        {
            /// <summary>The thumbnail under the point; null when none.</summary>
            public ThumbInfo ThumbRect_Object;

            /// <summary>The point is on the thumbnail's caption (or its tag strip).</summary>
            public bool TextRect_Select;

            public GroupInfo GroupTitle_Object;

            public GroupInfo GroupSubTitle_Object;

            /// <summary>The group whose collapse triangle is under the point.</summary>
            public GroupInfo GroupOpener_Object;

            /// <summary>The group whose header (outside its title, subtitle and triangle) is under the point.</summary>
            public GroupInfo GroupRect_Object;

            /// <summary>The point is on the tag strip of a thumbnail drawn with a cursor tag.</summary>
            public bool TagsRect_Parent;

            /// <summary>The point is on the favourite marker of a thumbnail that can be a favourite.</summary>
            public bool Preview_Show;
        }
    }
}
