/*
 * Holds a search match's object id, kind, name and path.
 */
using uStorage.Data;

namespace uStorage
{
    public class SearchObject
    {
        public int Id;
        public MatchedObject Type;
        public string Name;
        public FirstPath Path;
    }
}
