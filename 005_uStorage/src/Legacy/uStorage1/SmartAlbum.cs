using ProtoBuf;
using System.Collections.Generic;
using uStorage.Legacy.uStorage1.Reading;

namespace uStorage.Legacy.uStorage1
{
    /// <summary>
    /// Smart Album
    /// </summary>
    public class SmartAlbum : QueryAlbum
    {
        /// <summary>
        /// counter of contained photo/video
        /// </summary>
        public int cashedFileCount;

        /// <summary>
        /// Selects whether all conditions must match or any one of them.
        /// </summary>
        public bool matchAll;
        public List<SmartAlbumCondition> conditions = new();

        public SmartAlbum()
        {
        }
    }
}
