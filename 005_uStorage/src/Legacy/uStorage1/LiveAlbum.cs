/*
 * Extends Album with a list of LiveAlbumCondition entries, a FailedToImport list of strings and an
 * int update counter, with both lists starting empty.
 */
using System.Collections.Generic;

namespace uStorage.Legacy.uStorage1
{
    public class LiveAlbum : Album
    {
        public int miLastUpdateIncrease;
        public List<LiveAlbumCondition> conditions = new();

        public List<string> FailedToImport = [];

        public LiveAlbum()
        {

        }
    }
}
