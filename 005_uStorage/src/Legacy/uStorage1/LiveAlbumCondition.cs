using System.IO;

namespace uStorage.Legacy.uStorage1
{
    /// <summary>
    /// Describes a single condition in a Live Album
    /// </summary>
    public class LiveAlbumCondition
    {
        /// <summary>
        /// The one piece of data a live album condition holds.
        /// </summary>
        public string Path;

        public LiveAlbumCondition()
        {

        }
    }
}
