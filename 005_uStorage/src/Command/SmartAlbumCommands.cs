using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Replaces the smart album's conditions, as LiveAlbum_SetConditions does for a live album.
    /// </summary>
    public class SmartAlbum_SetConditions : BaseCommand
    {
        public SmartAlbum_SetConditions(SmartAlbum smartAlbum, List<SmartAlbumCondition> conditions) : base(null)
        {
            InputParam = new List<object> { smartAlbum.ObjID, conditions };
        }

        internal override void Exec()
        {
            SmartAlbum(InputParam[0]).SetConditions((List<SmartAlbumCondition>)InputParam[1]);
        }
    }

    /// <summary>
    /// Sets whether a photo must meet all the smart album's conditions (true) or any of them.
    /// </summary>
    public class SmartAlbum_SetMaching : BaseCommand
    {
        public SmartAlbum_SetMaching(SmartAlbum smartAlbum, bool matchAll) : base(null)
        {
            InputParam = new List<object> { smartAlbum.ObjID, matchAll };
        }

        internal override void Exec()
        {
            SmartAlbum(InputParam[0]).MatchAll = (bool)InputParam[1];
        }
    }
}
