/*
 * Kind of object behind a thumbnail, as IThumbObject.GetEffectType returns it, with values running
 * from None at zero in declared order.
 */
namespace uCoreServices.Enumerations
{
    public enum SpecialEffect
    {
        None,
        Picture,
        Album,
        Event,
        Face,
        Folder,
        Safe,
        VirtualFolder,
        Person,
        CalendarYear,
        CalendarMonth,
        Holiday,
        ItemsCount,
        NonUniqueAlbum,
        People,
        PicturesCount,
        PicturesCountInYear,
        SmartAlbumScripted,
        ClearCell,
        Scan,
        Collage,
        DynamicCollage,
        SELECTION_FACE,
        CURSOR_TAG,
    }
}
