/*
 * MidSearchResult pairs a found thumb object with the word and attribute that matched it. Two
 * comparers work on it. One orders results so that non-picture results come before pictures,
 * leaving every other pair equal. The other treats two results as the same when they wrap the same
 * found object, so duplicate hits on one object collapse into one.
 */
using uStorage.Query;
using System.Collections.Generic;

using uStorage.Data;

namespace uStorage
{
    internal class MidSearchResultTypeComparer : IComparer<MidSearchResult>
    {
        public int Compare(MidSearchResult x, MidSearchResult y)
        {
            // Example: x is a non-picture and y is a picture, so this returns -1 and x sorts
            // first; two pictures or two non-pictures fall through to 0.
            if (!(x.searchResult is Data.PictureFile) && y.searchResult is Data.PictureFile)
            {
                return -1;
            }

            if (x.searchResult is Data.PictureFile && !(y.searchResult is Data.PictureFile))
            {
                return 1;
            }

            return 0;
        }
    }

    internal class MidSearchResultComparer : IEqualityComparer<MidSearchResult>
    {
        public bool Equals(MidSearchResult x, MidSearchResult y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Both sides have interface type, so == compares references: two results match only
            // when they hold the very same object.
            return x.searchResult == y.searchResult;
        }

        public int GetHashCode(MidSearchResult o)
        {
            if (o == null)
            {
                return 0;
            }

            // A result with no found object hashes to 0, the same as a null result.
            if (o.searchResult != null)
            {
                return o.searchResult.GetHashCode();
            }

            return 0;
        }
    }

    internal class MidSearchResult
    {
        public uCoreServices.Interfaces.IThumbObject searchResult;
        public MatchedAtribure searchAtribute;
        /// <summary>
        /// Holds the searched word passed to the constructor.
        /// </summary>
        public string founded;
        public int rank;

        public MidSearchResult(uCoreServices.Interfaces.IThumbObject _searchResult, string _searchedWord)
        {
            searchResult = _searchResult;
            founded = _searchedWord;
        }

        public MidSearchResult(uCoreServices.Interfaces.IThumbObject _searchResult, MatchedAtribure _searchAtribute, string _searchedWord)
        {
            searchResult = _searchResult;
            searchAtribute = _searchAtribute;
            founded = _searchedWord;
        }
    }
}
