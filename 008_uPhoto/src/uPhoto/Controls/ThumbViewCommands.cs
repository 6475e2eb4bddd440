using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Calretec.BusinessLogic;
using Calretec.WinUI;
using GLGDIPlus;
using Microsoft.Graphics.Canvas.Text;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uPhoto.Controls;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.ViewModel;

// Commands, images and painters that ThumbViewGL's pieces call.

/// <summary>The thumbnail menus' open commands (file, folder, location) and their select requests.</summary>
internal static class ThumbMenuCommands
{
    /// <summary>"Open folder": the folder of each thumbnail's file, once per folder.</summary>
    internal static void OpenFolders(ThumbViewGL view, List<ThumbInfo> thumbs)
    {
        if (thumbs == null)
        {
            return;
        }

        foreach (string folder in thumbs.Select(t => t.DBObject).OfType<IPictureFile>().Select(p => Path.GetDirectoryName(p.GetFullFileName())).Where(f => !string.IsNullOrEmpty(f)).Distinct())
        {
            uCoreServices.FileUtilite.OpenInExplorer(folder);
        }
    }

    /// <summary>"Open folders" of the selection.</summary>
    internal static void OpenFolders(ThumbViewGL view, Tuple<List<ThumbInfo>> selection)
    {
        OpenFolders(view, selection.Item1);
    }

    /// <summary>"Open": the thumbnail is opened as Enter opens it.</summary>
    internal static void OpenThumb(ThumbViewGL view, ThumbInfo thumb)
    {
        if (thumb != null)
        {
            Messages.Instance.Publish(new ThumbsViewEnterHitImage(thumb));
        }
    }

    /// <summary>
    /// A select request: SelectThumbnail selects the thumbnail, SelectAllFaces / SelectAllPeople
    /// every face / person in the view, SelectAllMAD every thumbnail, Ignore takes it out of the selection.
    /// </summary>
    internal static void ApplySelectRequest(ThumbViewGL view, Tuple<ThumbInfo, bool, ThumbConfirmation> request)
    {
        ThumbInfo thumb = request.Item1;
        switch (request.Item3)
        {
            case ThumbConfirmation.SelectThumbnail:
                view.ViewModel.Selection.SetContent(new[] { thumb });
                break;
            case ThumbConfirmation.SelectAllFaces:
                view.ViewModel.Selection.SetContent(view.ViewModel.Thumbs.Where(t => t.DBObject is FaceViewModel));
                break;
            case ThumbConfirmation.SelectAllPeople:
                view.ViewModel.Selection.SetContent(view.ViewModel.Thumbs.Where(t => t.DBObject is Person));
                break;
            case ThumbConfirmation.SelectAllMAD:
                view.ViewModel.Selection.SetContent(view.ViewModel.Thumbs);
                break;
            case ThumbConfirmation.Ignore:
                view.ViewModel.Selection.Remove(thumb);
                break;
        }

        view.Refresh();
    }

    /// <summary>"Open file": the file in its program.</summary>
    internal static void OpenFile(ThumbViewGL view, ThumbInfo thumb)
    {
        if (thumb?.DBObject is IPictureFile file)
        {
            Calretec.Platform.Process.StartShell(file.GetFullFileName(), null);
        }
    }

    /// <summary>"Open location": the file shown in its folder.</summary>
    internal static void OpenLocation(ThumbViewGL view, ThumbInfo thumb)
    {
        if (thumb?.DBObject is IPictureFile file)
        {
            uCoreServices.FileUtilite.OpenInExplorer(file.GetFullFileName());
        }
    }
}

/// <summary>Keyboard commands of the grid: full screen, back (Escape), open (Enter).</summary>
internal static class ThumbKeyCommands
{
    /// <summary>F11 / F: full screen on or off.</summary>
    internal static void ToggleFullScreen()
    {
        FullscreenController.ResizeOrRestoreShellView();
    }

    /// <summary>Escape with nothing selected: back to the previous screen.</summary>
    internal static void GoBack(ThumbViewGL view, object args)
    {
        Messages.Instance.Publish(new NavigationGoBack());
    }

    /// <summary>Enter on an item that is not opened as an image: opened as a double click opens it.</summary>
    internal static void OpenSelection(ThumbViewGL view, object args)
    {
        if (view.ViewModel.Selection.Count > 0)
        {
            ThumbItemActions.Open?.Invoke(view, view.ViewModel.Selection[0]);
        }
    }
}

/// <summary>Preview (Space) and the stored spacing.</summary>
internal static class dg
{
    /// <summary>Space: the thumbnail under the pointer is shown.</summary>
    internal static void ShowPreview(ThumbInfo thumb, ThumbInfo replacer, ThumbViewGL view)
    {
        Messages.Instance.Publish(new ThumbsViewEnterHitImage(thumb));
    }

    /// <summary>Alt+wheel changed the spacing: the thumbnail views lay out again with the new options.</summary>
    internal static void SpacingChanged(ThumbViewGL view)
    {
        Messages.Instance.Publish(new ThumbnailsViewOptionsRefresh());
    }

    /// <summary>A move target's thumbnail (an event's or album's cover) at the given size.</summary>
    internal static Bitmap GetTargetImage(IThumbObject target, int size)
    {
        return (Bitmap)uPhoto.Controls.GroupIcons.GetGroupImage(target, size);
    }
}

/// <summary>The grid's item actions: delete, preview, open.</summary>
internal static class ThumbItemActions
{
    /// <summary>Delete: the library objects go to the trash.</summary>
    internal static Action<List<IThumbObject>, System.Windows.Forms.Keys> Delete = (items, keys) =>
    {
        foreach (DbPhysical item in items.OfType<DbPhysical>())
        {
            DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrash(item));
        }
    };

    /// <summary>The preview mark on a thumbnail: the object is shown.</summary>
    internal static Action<IThumbObject> Preview = obj =>
    {
        Messages.Instance.Publish(new ThumbnailsSetFirstVisibleThumbnail(obj));
    };

    /// <summary>Double click: the thumbnail is opened.</summary>
    internal static Action<ThumbViewGL, ThumbInfo> Open = (view, thumb) =>
    {
        Messages.Instance.Publish(new ThumbsViewEnterHitImage(thumb));
    };
}

/// <summary>A click on a group's subtitle (its date and place line).</summary>
internal static class GroupSubtitleCommands
{
    /// <summary>The group's first thumbnail is brought into view.</summary>
    internal static void OnSubtitleClick(GroupInfo group, object args)
    {
        if (group?.Thumbnails?.Count > 0)
        {
            Messages.Instance.Publish(new ThumbnailsSetFirstVisibleThumbnail(group.Thumbnails[0].DBObject));
        }
    }
}

/// <summary>Images of the thumbnail that stands in for an event (the replacement picked by a click).</summary>
internal sealed class EventReplacerImages
{
    private static readonly EventReplacerImages instance = new EventReplacerImages();

    internal static EventReplacerImages Instance() => instance;

    /// <summary>The object's thumbnail at the given size.</summary>
    internal GLImage LoadImage(ThumbInfo thumb, int size)
    {
        using Bitmap bitmap = new ThumbnailLoader().Load(thumb.DBObject, size, false);
        return bitmap != null ? new GLImage(bitmap, true, false) : null;
    }

    /// <summary>The object's thumbnail at the thumbnail size.</summary>
    internal GLImage LoadImage(ThumbInfo thumb)
    {
        return LoadImage(thumb, uPhoto.BasicConstant.ThumbnailSize);
    }
}

/// <summary>Fonts of the group headers and the thumbnail painter of the grid.</summary>
internal static class ThumbGridPainter
{
    /// <summary>Group name.</summary>
    internal static WinUiFont GroupNameFont = FontManager.GetFont(Typography.BodyStrong);

    /// <summary>Group name drawn in symbols.</summary>
    internal static WinUiFont GroupSymbolFont = FontManager.GetFont(Typography.Symbols);

    /// <summary>Group date and place.</summary>
    internal static WinUiFont GroupDateFont = FontManager.GetFont(Typography.Body);

    /// <summary>Photo count and subtitle.</summary>
    internal static WinUiFont CaptionFont = FontManager.GetFont(Typography.Caption);

    /// <summary>Draws the thumbnail's image in its rectangle (made from its decoded raster the first time).</summary>
    internal static void DrawThumbnail(CanvasTextRenderer context, ThumbInfo thumb, RenderEffect effect)
    {
        if (thumb.glImage == null && thumb.Raster != null && !thumb.Raster.Disposed)
        {
            thumb.ChangeGLImage(GraphicProcessor.GDI.GDITools.ConvertBitmapSourceToSoftwareBitmap(GraphicProcessor.Raster.ToBitmapSource(thumb.Raster)));
        }

        if (thumb.glImage?.Bitmap != null)
        {
            Rectangle r = thumb.DrawRect;
            context.drawingSession.DrawImage(thumb.glImage.Bitmap, new Windows.Foundation.Rect(r.X, r.Y, r.Width, r.Height));
        }
    }

    /// <summary>Draws the thumbnail's caption (when shown) under it.</summary>
    internal static void DrawCaption(CanvasTextRenderer context, ThumbInfo thumb, RenderEffect effect, int thumbSize)
    {
        if (effect != null && effect.ShowCaption && !string.IsNullOrEmpty(effect.Caption))
        {
            DrawCaption(context, thumb, effect, effect.Caption, false);
        }
    }

    /// <summary>Draws a caption (a person's name; favourites in the primary colour) under the thumbnail.</summary>
    internal static void DrawCaption(CanvasTextRenderer context, ThumbInfo thumb, RenderEffect effect, string caption, bool favorite)
    {
        RectangleF rect = thumb.TextRectangle.IsEmpty
            ? new RectangleF(thumb.DrawRect.X, thumb.DrawRect.Bottom, thumb.DrawRect.Width, FontManager.ScaleInteger(20))
            : thumb.TextRectangle;
        context.DrawText(caption, CaptionFont, rect, CanvasHorizontalAlignment.Center,
            favorite ? Theme.Current.TextFillColorPrimaryBrush : Theme.Current.TextFillColorSecondaryBrush, CanvasVerticalAlignment.Top);
    }
}
