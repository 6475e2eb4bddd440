namespace uCoreServices
{
    /// <summary>
    /// None is the zero value, so a default group kind means no grouping.
    /// </summary>
    public enum GroupKind
    {
        None,

        Container, // none    generic container for events, safes, folders, etc. generiert im Zeitstrahl eine vertical line mit terminal circle
        Folder, // none    folder kind
        Date, // date    this and subsequent subsections on the same level contains Month, Day, CalendarObject kinds sorted by descending calendar dates   
        Keyword, // keyword
        Rating, // rating

        FileFormat, // file format Video, Image
        Camera, // camera - EXIF Camera maker + model
        Person, // face, name - tag group for all pictures which contains the same person face

        Place, //    coordinates     1) location GPS coordinates clustering by 50m radius
		/// <summary>
		/// Events, Holidays and YearsEvents build on date clustering rather than a stored property.
		/// </summary>
		Events, // clustering of Date
		Holidays, // clustering of Holidays
		YearsEvents, // clustering of calendar years dayss of events
        PeopleFavorites, // numero - tag group for all pictures which contains the same person face and have minimum 3* rating
        Month, // month    Podrsted Date - subgroup of consecutive Days in the same month

        SearchResults,

        ImportDay,
        Alphabet // name    people grouped by the first letter of their name
    };
}
