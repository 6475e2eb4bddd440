/*
 * Thumbnail view that adds nothing to its base view and only passes the view model on.
 */
using uPhoto.Controls;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

internal sealed class ThumbInfoFilter : ThumbsViewBase
{
    public ThumbInfoFilter(Calretec.ViewModels.ThumbsViewModel vm)
        : base(vm)
    {
    }
}
