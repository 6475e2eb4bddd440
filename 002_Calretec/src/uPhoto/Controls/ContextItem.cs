/*
 * Identifiers for commands, used among other places as ToolButton.ItemType. Values are implicit
 * and assigned from 0 in declaration order, running from None 0 and Cut 1 through
 * Places_AssignLocation 59. Inserting a member in the middle therefore renumbers everything after
 * it.
 */
namespace uPhoto.Controls
{
    public enum ContextItem
    {
        None,
        Cut,
        Copy,
        Paste,
        Divider,

        SplitEvent,
        MergeEvents,

        // Photo flags
        FlagPhoto,
        /// <summary>
        /// DropFlagPhoto is 8, right after FlagPhoto at 7; FavoritePhoto and DropFavoritePhoto sit
        /// together in the same way at 53 and 54.
        /// </summary>
        DropFlagPhoto,

        // Rotation feature
        RotateClockwise,
        RotateCounterClockwise,

        MoveToTrash,
        RestoreFromTrash,
        RemoveFromTrash,
        Trash_DeleteFromDisk,

        EditTime,
        Protect,
        Unprotect,
        EditSafe,
        DeleteSafe,
        PrintImages,
        EmailImages,

        /// <summary>
        /// Новый универсальный формат интеграции функций Windows 10
        /// </summary>
        ShareImagesWin10,
        Share, // универсальный вариант (не enum), в котором поддержано многоязычие

        FlickrImages,
        FlickrSynchronizeSet,

        // Google
        GoogleImages,
        GoogleSynchronizeSet,

        // SmugMug
        SmugMugImages,

        MakeKeyPhotoContext,

        Wallpaper,
        WallpaperFillInContext,
        WallpaperFillOutContext,

        FullScreen,
        FullScreenExit,
        DualView_Enter,
        DualView_Exit,
        DualView_Swap,

        SlideShow,
        OpenInExplorer,

        ConvertToAlbum,
        TouchUI,
        Events,
        Albums,
        ExportToDisc,
        MergeAlbums,
        Context_EditWithExternal,
        /// <summary>
        /// Context_EditWithExternal and Toolbar_EditWithExternal are distinct values, 46 and 47, so
        /// a comparison against one does not match the other.
        /// </summary>
        Toolbar_EditWithExternal,
        Navigate_Forward,
        Navigate_Backward,
        Edit,

        FindFaces,
        Affinity,
        FavoritePhoto,
        DropFavoritePhoto,
        Zoom_ActualSize,
        Zoom_FitToWindow,
        ImportToLibrary,
        ProvideFeedback,

        /// <summary>
        /// Запуск режима назначения фоточекам мирных координат (глобусный модуль).
        /// </summary>
        Places_AssignLocation, 
    }
}
