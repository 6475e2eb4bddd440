using System;
using System.Linq;
using System.Windows.Forms;
using uPhoto;
using uStorage;
using uStorage.Data;

namespace Calretec.BusinessLogic.FlickrAPI;

/// <summary>
/// The sync plan as the Flickr album's handler prepares it before asking the user: the same
/// FlickrUpdater.Run the sync task runs (FlickrSyncPerformer), and the texts of its result.
/// </summary>
public static class FlickrAlbumSync
{
    extension(FlickrAlbum album)
    {
        /// <summary>
        /// timeWarning gets the number of Flickr photos the plan reads one by one and answers
        /// whether to go on (no: None). A failure asks retry, which tries again on Retry only.
        /// </summary>
        public System.Threading.Tasks.Task<PlanPrepareResult> PreparePlanSync(Func<int, bool> timeWarning, Func<Exception, DialogResult?> retry)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                if (album.MapPictureIdToFlickrPhotoId.Count > 0 && !timeWarning(album.MapPictureIdToFlickrPhotoId.Count))
                    return PlanPrepareResult.None;
                while (true)
                {
                    try
                    {
                        var account = DB.DBInstance.Executor.WebAccounts_Get().OfType<WebAccountFlickr>().First();
                        return new FlickrUpdater(album, new FlickrAPI(account)).Run(false, true, out _);
                    }
                    catch (Exception e)
                    {
                        if (retry(e) != DialogResult.Retry)
                            return PlanPrepareResult.None;
                    }
                }
            });
        }
    }

    extension(PlanPrepareResult result)
    {
        /// <summary>What the plan found of the album's online set.</summary>
        public string AlbumsText => result switch
        {
            PlanPrepareResult.SetNotExistsOnFlickr => TR.Translate("PlanPrepareResult.SetNotExistsOnFlickr", "PlanPrepareResult.SetNotExistsOnFlickr"),
            PlanPrepareResult.FailedToOpenSet => TR.Translate("PlanPrepareResult.FailedToOpenSet", "PlanPrepareResult.FailedToOpenSet"),
            _ => TR.Translate("PlanPrepareResult.PlanIsPrepared", "PlanPrepareResult.PlanIsPrepared"),
        };

        /// <summary>What the sync does with the photos.</summary>
        public string PicturesText => result == PlanPrepareResult.PlanIsPrepared
            ? TR.Translate("PlanPrepareResult.Pictures", "PlanPrepareResult.Pictures")
            : TR.Translate("PlanPrepareResult.NoPictures", "PlanPrepareResult.NoPictures");
    }
}
