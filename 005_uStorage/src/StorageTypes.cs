namespace uStorage
{
    /// <summary>
    /// Kind of a stored <see cref="Link"/>.
    /// </summary>
    public enum LinkType
    {
        Safe_To_DbBase,
        FolderA_Inside_FolderB,
        Event_Is_ExcludedFromTimeline,
        Event_To_EventSet,
        Album_To_Folder
    }

    /// <summary>
    /// The two labels shown under a thumbnail.
    /// </summary>
    public class LabelsDescriptor
    {
        public string Left;
        public string Right;
        public bool Trashed;
    }

    /// <summary>
    /// Kind of object a search suggestion matched.
    /// </summary>
    public enum MatchedObject
    {
        PictureParent,
        Folder,
        Person,
        Holiday,
        Location
    }

    /// <summary>
    /// How many DB sessions (read or write) are open now. CommandRunner skips the log save while
    /// one is.
    /// </summary>
    public static class DBSessionState
    {
        public static int Held;
    }
}
