using System;

namespace Calretec.BusinessLogic.GooglePhotos
{
    /// <summary>
    /// A media entry as the older photo service API returned it.
    /// </summary>
    public class mediaItem
    {
        public string id;
        public string filename;
        public DateTime Updated;
        public DateTime Published;
    }

    /// <summary>
    /// Reply of the older photo service API to an album creation.
    /// </summary>
    public class GoogleAlbumResponse
    {
    }
}
