namespace uCoreServices.Interfaces
{
    /// <summary>
    /// Interface for tagged objects
    /// </summary>
    public interface ITaggedObject
    {
        /// <summary>
        /// True when the object is flagged.
        /// </summary>
        bool Tagged
        {
            get;
        }
    }
}
