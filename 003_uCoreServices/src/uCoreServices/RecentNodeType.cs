namespace uCoreServices
{
    /// <summary>
    /// Each value equals its span in months, so it can be used directly as a month count; for
    /// example Last6Months is 6.
    /// </summary>
    public enum RecentNodeType
    {
        LastMonth = 1,
        Last3Months = 3,
        Last6Months = 6,
        Last12Months = 12,
        // The recent nodes of 008 (RecentNode, RecentItemNode, RecentFolderNode) name these three.
        Tags,
        History_file,
        RecentlyAdded,
    }
}
