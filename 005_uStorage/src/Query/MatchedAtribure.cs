/*
 * Lists kinds of query match for each item type, with each type in its own block of a hundred:
 * events in the 900s, albums 800s, folders 700s, pictures 600s.
 */
using uCoreServices;

namespace uStorage.Query
{
	enum MatchedAtribure
	{
        /// <summary>
        /// Within each block the offset is 0 for the base value, 1 for a part word, 2 for a full
        /// word, 10 for many matches and 99 for absolute matches.
        /// </summary>
        Event = 900,
        EventWithAbsolutMatches = 999,
        EventWithManyMatches = 910, // More than one match

        EventFullWord = 902,
        EventPartWord = 901,

        Album = 800,
        AlbumWithAbsolutMatches = 899,
        AlbumWithManyMatches = 810,
        AlbumFullWord = 802,
        AlbumPartWord = 801,

        Folder = 700,
        FolderWithAbsolutMatches = 799,
        FolderWithManyMatches = 710,
        FolderFullWord = 702,
        FolderPartWord = 701,

		PuctureFile = 600,
        PuctureWithAbsolutMatches = 699,
		PuctureFileWithManyMatches = 610, // More than one match
		PuctureFileFullWord = 602,
		PuctureFilePartWord = 601,

	}
}
