// The library's two background jobs that ThumbnailPipeline starts (StartJobs) and that the library
// commands stop and restart; ThumbnailPipeline.cs, the older import pipeline that also declares
// them, stays out of the build (its pipeline types are not in the tree).
internal sealed partial class ThumbnailPipeline
{
    internal static Calretec.Jobs.LiveAlbum_Updater LiveAlbumUpdater;
    internal static ScheduledScanJob ScheduledScan;
}
