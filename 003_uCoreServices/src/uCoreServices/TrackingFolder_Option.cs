/*
 * Folder tracking setting: never, always, or decided by the system.
 */
namespace uCoreServices
{
    public enum TrackingFolder_Option
    {
        DoNotTrack = 0,
        Track,
        SystemDecide
    }
}
