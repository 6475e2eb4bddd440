/*
 * Tri-state import policies where NotSet, at zero, means no choice was made and the other two
 * members name an explicit choice.
 */
namespace uCoreServices
{
    public enum Import_DoNotCopyFromNetworkShares
    {
        NotSet = 0,
        Skip,
        Import
    }

    public enum Import_DoNotCopyFromRemoveableDrives
    {
        NotSet = 0,
        Skip,
        Import
    }

    /// <summary>
    /// Unlike its siblings, this one's choices are Create and DontCreate rather than Skip and
    /// Import.
    /// </summary>
    public enum Import_DoNotCreateNewEventsOnAutoImport
    {
        NotSet = 0,
        Create,
        DontCreate
    }

    public enum Import_SkipDuplicatesFromMemoryCard
    {
        NotSet = 0,
        Skip,
        Import
    }

    public enum Import_SkipSmallImages
    {
        NotSet = 0,
        Skip,
        Import
    }
}
