namespace Calretec.BusinessLogic.Import
{
    /// <summary>The local photo store (StorePath) can't be reached, so photos can't be copied into it.</summary>
    public sealed class Warning_StoreIsNotAccessible : WarningBase
    {
    }

    /// <summary>The library's drive (DBDrive) lacks AdditionalSpace for the new thumbnails.</summary>
    public sealed class Warning_SpaceForThumbnailsInsufficient : WarningBase
    {
    }

    /// <summary>The local photo store lacks AdditionalSpace on DBDrive for the copies of a removable drive's photos.</summary>
    public sealed class Warning_SpaceForPhotoCopiesInsufficient : WarningBase
    {
    }
}
