/*
 * Declares record types that carry either nothing or one value; records compare by value, so any
 * two instances of a member-less record here are equal.
 */
using System.Collections.Generic;

namespace Calretec.BusinessLogic
{
    public record ThumbnailsViewOptionsRefresh { };

    public record ThumbnailsViewRefresh { };

    public record ThumbnailsViewRefreshWithThumbnails { };

    public record ThumbsViewEnterHitImage(uPhoto.Controls.ThumbInfo thumb) { };

    public record ToolbarAddNewItem { };

    public record ToolbarClickHandler(uPhoto.Controls.ContextItem menuType) { };

    public record ToolbarDualView { };

    /// <summary>
    /// Record equality compares this list by reference, not by its elements.
    /// </summary>
    public record ToolbarShowEditMenu(List<AppHandler> apps) { };

    public record ToolbarThumbnailLayout(uCoreServices.ThumbnailLayoutMode Mode) { };
}
