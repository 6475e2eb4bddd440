/*
 * Pairs each group header with its storage objects. Groups is a copy of the dictionary's keys
 * taken at construction, while Thumbnails is the same dictionary that was passed in, so later key
 * changes show in Thumbnails but not in Groups.
 */
namespace uPhoto.Controls
{
    using System.Collections.Generic;
    using uCoreServices.Interfaces;

    public class ThumbnailsSet
    {
        public List<GroupInfo> Groups;
        public Dictionary<GroupInfo, List<IThumbObject>> Thumbnails;

        public ThumbnailsSet(Dictionary<GroupInfo, List<IThumbObject>> data)
        {
            this.Groups = new List<GroupInfo>(data.Keys);
            this.Thumbnails = data;
        }
    }
}
