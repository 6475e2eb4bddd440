namespace uStorage.SmartAlbums
{
    /// <summary>
    /// The value input a smart-album condition shows for its attribute and operation.
    /// </summary>
    public enum ValueStyle
    {
        None,
        Text,
        Combo,
        ComboText,
        Date,
        DateRange,
        DateInTheLast,
        GPSPoint
    }
}
