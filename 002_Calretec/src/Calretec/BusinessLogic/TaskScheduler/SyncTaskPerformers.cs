using System.Linq;
using Calretec.BusinessLogic.Extensions;
using Calretec.BusinessLogic.FlickrAPI;
using Calretec.BusinessLogic.GooglePhotos;
using uStorage.Data;
using static uStorage.DB;

namespace Calretec.BusinessLogic.TaskScheduler
{
    /// <summary>
    /// Runs a web album's two-way sync: FlickrUpdater builds the plan against the service and
    /// executes it. With no account nothing is done; the album is marked synchronizing meanwhile.
    /// </summary>
    public abstract class AlbumSyncPerformer<T> : TaskPerformerBase<T> where T : WebAlbumUploadTask
    {
        protected AlbumSyncPerformer(T task) : base(task)
        {
        }

        /// <summary>The service's uploader for the stored account, or null without one.</summary>
        protected abstract IUploaderAPI ConnectApi();

        protected virtual bool SupportsReplace => true;

        public override void Start()
        {
            WebAlbum album = Task.GetAlbum(DBInstance.Executor);
            album.IsSynchronizing = true;
            try
            {
                IUploaderAPI api = ConnectApi();
                if (api == null)
                    return;
                var updater = new FlickrUpdater(album, api);
                if (updater.Run(false, SupportsReplace, out var plan) == PlanPrepareResult.PlanIsPrepared)
                    updater.RunPlan(plan, album);
            }
            finally
            {
                album.IsSynchronizing = false;
                Completed = true;
            }
        }

        // The plan runs to its end once started; it has no point to stop at.
        public override void Stop()
        {
        }
    }

    public class FlickrSyncPerformer : AlbumSyncPerformer<TaskFlickrSync>
    {
        public FlickrSyncPerformer(TaskFlickrSync task) : base(task)
        {
        }

        protected override IUploaderAPI ConnectApi()
        {
            var account = DBInstance.Executor.WebAccounts_Get().OfType<WebAccountFlickr>().FirstOrDefault();
            return account == null ? null : new FlickrAPI.FlickrAPI(account);
        }
    }

    public class GoogleSyncPerformer : AlbumSyncPerformer<TaskGoogleSync>
    {
        public GoogleSyncPerformer(TaskGoogleSync task) : base(task)
        {
        }

        // GooglePhotosAPI uploads a new photo in place of a replaced one.
        protected override bool SupportsReplace => false;

        protected override IUploaderAPI ConnectApi()
        {
            var account = DBInstance.Executor.WebAccounts_Get().OfType<WebAccountGoogle>().FirstOrDefault(x => x.HasTaskReadwritePermission());
            return account == null ? null : new GooglePhotosAPI(account);
        }
    }
}
