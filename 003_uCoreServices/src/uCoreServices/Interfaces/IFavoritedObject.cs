using uCoreServices.Enumerations;

namespace uCoreServices.Interfaces
{
    /// <summary>
    /// Interface for objects that can be favorited.
    /// </summary>
    public interface IFavoritedObject
    {
        /// <summary>
        /// Gets a value indicating whether the object is favorited.
        /// </summary>
        bool Favorite { get; }
    }
}
