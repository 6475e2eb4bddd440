namespace uCoreServices.Enumerations
{
    /// <summary>
    /// Indicates how confirmed is an object.
    /// </summary>
    public enum ThumbConfirmation
    {
        /// <summary>
        /// not an object of a confirmable type (person profile, but other)
        /// </summary>
        None,

        /// <summary>
        /// confirmable, but local algorithm couldn't classify reliably
        /// </summary>
        Undefined,

        /// <summary>
        /// user-confirmed or marked as a certain
        /// </summary>
        Confirmed,

        /// <summary>
        /// in queue to reject
        /// </summary>
        Rejected,

        /// <summary>
        /// to be / already deleted
        /// </summary>
        Deleted,

        /// <summary>
        /// to be / already replaced
        /// </summary>
        Replaced,
        Ok,
        Me,
        RejectedAsUnnamed,
        Ignore,
        SelectThumbnail,
        SelectAllFaces,
        SelectAllPeople,
        SelectAllMAD,
    }
}
