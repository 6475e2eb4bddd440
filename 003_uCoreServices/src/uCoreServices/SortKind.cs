namespace uCoreServices
{
    /// <summary>
    /// None is the zero value, so a default sort kind means unsorted.
    /// </summary>
    public enum SortKind
    {
        None,
        Title,
        Keywords,
        Date,     // Create Date  Screen Sort Order
        Camera,
        Ratings,
        FileSize,
        ImportDate
    };
}
