/*
 * Draws the group headers and thumbnails of the GL thumbnail grid, and runs the inline rename
 * overlays placed over it. DrawGroupHeaders lays out each group's title row and stores the
 * measured text rectangles back on the group for later use. DrawThumbnails paints every visible
 * thumbnail and its caption between one Begin/End pair on the renderer. Renaming opens either a
 * plain TextBox or a persons dropdown in Overlay1, sets ControlMode to Renaming, and ends through
 * EndInlineRename or CancelRename, which restores ControlMode to None and empties the overlay.
 */
using System.Linq;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;
using Calretec.BusinessLogic.OrthoView;
using Calretec.UI.UIBlocks;
using Calretec.WinUI;
using uCoreServices;
using uCoreServices.Interfaces;
using static uCoreServices.Settings;
using uCoreServices.Text;
using uStorage;
using uStorage.Data;
using static uStorage.DB;
using uStorage.ViewModel;
using Windows.System;
using Canvas = Microsoft.UI.Xaml.Controls.Canvas;
using Point = System.Drawing.Point;
using TextBox = Microsoft.UI.Xaml.Controls.TextBox;

namespace uPhoto.Controls;

public partial class ThumbViewGL : ThumbsView, System.IDisposable, global::uCoreServices.IThumbnailsView, global::Calretec.WinUI.Infrastructure.IKeyEventReceiver
{
    private void DrawGroupHeaders(CanvasTextRenderer context)
    {
        // Headers with a database object indent their name by a scaled 108, leaving room for the
        // group image drawn at x = 60.
        int textLeft = FontManager.ScaleInteger(108);
        int topOffset = FontManager.ScaleInteger(0);
        // The header row height comes from measuring a fixed string in the group name font plus a
        // scaled 8, so every header gets the same height whatever its name.
        int headerHeight = System.Convert.ToInt32((float) context.MeasureText(jx.byw(-1980246023), ThumbGridPainter.GroupNameFont).Height + (float) FontManager.ScaleInteger(8));
        for (int index = 0; index < ViewModel.Groups.Count; ++index)
        {
            // A group gets a header only if it is visible and has at least one thumbnail that is
            // not hidden; otherwise it takes the else branch below.
            if (ViewModel.Groups[index].IsVisible && !ViewModel.Groups[index].Thumbnails.All((System.Func<ThumbInfo, bool>) (thumb => thumb.IsHidden)))
            {
                if (ViewModel.Groups[index].DBObject != null)
                {
                    IThumbObject dbObject = ViewModel.Groups[index].DBObject;
                    // The labels read here supply the photo count (Right) and the subtitle (Left)
                    // drawn next to the name.
                    LabelsDescriptor labels = DBInstance.Executor.GetLabelsSafe((object) (uStorage.Data.DbPhysical) dbObject, uCoreServices.Enumerations.ThumbState.Exact);
                    this.UpdateGroupGLImage(ViewModel.Groups[index]);
                    System.Drawing.RectangleF nameBounds = context.MeasureText(dbObject.GetName(), ViewModel.Groups[index].SymbolicFont ? ThumbGridPainter.GroupSymbolFont : ThumbGridPainter.GroupNameFont);
                    context.DrawText(dbObject.GetName(), ViewModel.Groups[index].SymbolicFont ? ThumbGridPainter.GroupSymbolFont : ThumbGridPainter.GroupNameFont, new System.Drawing.RectangleF((float) textLeft, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), System.Convert.ToSingle(this.PixelsWidth), (float) headerHeight), CanvasHorizontalAlignment.Left, Theme.Current.TextFillColorPrimaryBrush, CanvasVerticalAlignment.Top);
                    // The stored rectangle covers only the measured name, not the full-width box
                    // used for drawing, so it matches the text as it appears.
                    ViewModel.Groups[index].TextRectangle = new System.Drawing.RectangleF((float) textLeft, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), nameBounds.Width, nameBounds.Height);
                    if (labels.Right.Length > 0)
                    {
                        string photoCount = TextFormatter.FormatPhotos(int.Parse(labels.Right));
                        System.Drawing.RectangleF countBounds = context.MeasureText(photoCount, ThumbGridPainter.CaptionFont);
                        // The count is right-aligned 40 px from the group's right edge and centred
                        // in the header row: with a header height of 30 and a count height of 18
                        // it sits at DrawRect.Y + 6.
                        context.DrawText(photoCount, ThumbGridPainter.CaptionFont, new System.Drawing.RectangleF(ViewModel.Groups[index].DrawRect.Right - 40 - countBounds.Width, ViewModel.Groups[index].DrawRect.Y + (headerHeight - countBounds.Height) / 2f, countBounds.Width, countBounds.Height), CanvasHorizontalAlignment.Center, Theme.Current.TextFillColorSecondaryBrush, CanvasVerticalAlignment.Top);
                    }
                    string subTitle = labels.Left.Length > 0 ? labels.Left : string.Empty;
                    System.Drawing.RectangleF subTitleBounds = context.MeasureText(subTitle, ThumbGridPainter.CaptionFont);
                    // Integer division sets the gap after the name: with textLeft 108 this gives
                    // 108 + 27 = 135, and the subtitle starts at 135 plus the name width.
                    float subTitleLeft = textLeft + textLeft / 4;
                    context.DrawText(subTitle, ThumbGridPainter.CaptionFont, new System.Drawing.RectangleF(subTitleLeft + nameBounds.Width, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), subTitleBounds.Width, subTitleBounds.Height), CanvasHorizontalAlignment.Center, Theme.Current.TextFillColorSecondaryBrush, CanvasVerticalAlignment.Top);
                    ViewModel.Groups[index].SubTitleRectangle = new System.Drawing.RectangleF(subTitleLeft + nameBounds.Width, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), subTitleBounds.Width, subTitleBounds.Height);
                    float imageTop = ViewModel.Groups[index].DrawRect.Y + topOffset;
                    // The group image is centred on the name's midline: its top is the row top
                    // plus half the name height minus half the image height.
                    context.drawingSession.DrawImage((Microsoft.Graphics.Canvas.ICanvasImage) ViewModel.Groups[index].glImage.Bitmap, 60f, imageTop + nameBounds.Height / 2f - ViewModel.Groups[index].glImage.Height / 2);
                }
                else
                {
                    // Groups without a database object have no image, so their text starts at a
                    // fixed x of 16.
                    textLeft = 16;
                    WinUiFont font = ViewModel.Groups[index].SymbolicFont ? ThumbGridPainter.GroupSymbolFont : ThumbGridPainter.GroupNameFont;
                    System.Drawing.RectangleF nameBounds = context.MeasureText(ViewModel.Groups[index].Name, font);
                    context.DrawText(ViewModel.Groups[index].Name, font, new System.Drawing.RectangleF((float) textLeft, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), System.Convert.ToSingle(this.PixelsWidth), nameBounds.Height), CanvasHorizontalAlignment.Left, Theme.Current.TextFillColorPrimaryBrush, CanvasVerticalAlignment.Top);
                    ViewModel.Groups[index].TextRectangle = new System.Drawing.RectangleF((float) textLeft, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), nameBounds.Width, nameBounds.Height);
                    // textLeft advances past the name plus a scaled 16 so the date and location
                    // follow it on the same line.
                    textLeft += System.Convert.ToInt32((float) nameBounds.Width + (float) FontManager.ScaleInteger(16));
                    if (!string.IsNullOrEmpty(ViewModel.Groups[index].Date))
                    {
                        System.Drawing.RectangleF dateBounds = context.MeasureText(ViewModel.Groups[index].Date, ThumbGridPainter.GroupDateFont);
                        context.DrawText(ViewModel.Groups[index].Date, ThumbGridPainter.GroupDateFont, new System.Drawing.RectangleF((float) textLeft, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), System.Convert.ToSingle(this.PixelsWidth), nameBounds.Height), CanvasHorizontalAlignment.Left, Theme.Current.TextFillColorSecondaryBrush, CanvasVerticalAlignment.Top);
                        // After the date, textLeft moves on by the date width plus a scaled 1, so
                        // the location text starts right behind the date.
                        textLeft += System.Convert.ToInt32((float) dateBounds.Width + (float) FontManager.ScaleInteger(1));
                    }
                    if (!string.IsNullOrEmpty(ViewModel.Groups[index].Location))
                    {
                        context.MeasureText(jx.byw(-1980246135) + ViewModel.Groups[index].Location, ThumbGridPainter.GroupDateFont);
                        context.DrawText(jx.byw(-1980246135) + ViewModel.Groups[index].Location, ThumbGridPainter.GroupDateFont, new System.Drawing.RectangleF((float) textLeft, (float) (ViewModel.Groups[index].DrawRect.Y + topOffset), System.Convert.ToSingle(this.PixelsWidth), nameBounds.Height), CanvasHorizontalAlignment.Left, Theme.Current.TextFillColorSecondaryBrush, CanvasVerticalAlignment.Top);
                    }
                }
            }
            else
            {
                // Hidden or empty groups get their rectangles parked at (-1, -1) with size 1, so
                // positions from an earlier layout do not remain on the group.
                ViewModel.Groups[index].TextRectangle = new System.Drawing.RectangleF(-1f, -1f, 1f, 1f);
                ViewModel.Groups[index].SubTitleRectangle = new System.Drawing.RectangleF(-1f, -1f, 1f, 1f);
                ViewModel.Groups[index].TriangleRectangle = new System.Drawing.RectangleF(-1f, -1f, 1f, 1f);
            }
        }
    }
    
    private void DrawThumbnails(CanvasTextRenderer context)
    {
        // Begin and End bracket the whole pass, so every thumbnail and caption is drawn inside one
        // session.
        context.Begin();
        foreach (ThumbInfo visibleThumb in this.ViewModel.VisibleThumbs)
        {
            this.DrawGroup(visibleThumb, false);
            // When EventReplacer carries the same index as this thumbnail, it is drawn in place of
            // the thumbnail, with the replacer's own effect.
            if (this.ViewModel.EventReplacer != null && this.ViewModel.EventReplacer.Index == visibleThumb.Index)
                ThumbGridPainter.DrawThumbnail(context, this.ViewModel.EventReplacer, this.ViewModel.EventReplacer.Effect);
            else
                ThumbGridPainter.DrawThumbnail(context, visibleThumb, visibleThumb.Effect);
            // Faces and persons skip the standard caption; persons get a name caption below
            // instead.
            if (!(visibleThumb.DBObject is FaceViewModel) && !(visibleThumb.DBObject is uStorage.Data.Person))
                ThumbGridPainter.DrawCaption(context, visibleThumb, visibleThumb.Effect, this.render1.Settings.ThumbSize);
            if (visibleThumb.DBObject is uStorage.Data.Person person)
            {
                string[] nameParts = person.Name.Split(' ', System.StringSplitOptions.None);
                if (nameParts.Length != 0)
                {
                    // With FullPeopleNames off, only the text before the first space is shown,
                    // e.g. "Ann Lee" becomes "Ann".
                    string caption = uCoreServices.Settings.ProjectSettings.ViewAndSorting.FullPeopleNames ? person.Name : nameParts[0];
                    ThumbGridPainter.DrawCaption(context, visibleThumb, visibleThumb.Effect, caption, person.Favorite);
                }
            }
        }
        context.End();
    }

    /// <summary>
    /// Converts a raw pixel value to XAML units by dividing by the rasterization scale, e.g. 300 at
    /// a scale of 1.5 gives 200.
    /// </summary>
    private int ToLogicalPixels(int value) => System.Convert.ToInt32((double) value / this.XamlRoot.RasterizationScale);
    
    private void BeginRename(ThumbInfo thumb)
    {
        // Nothing opens unless the edit gate allows editing this object.
        if (!this.Model.EditGate.CanEdit(this, thumb.DBObject))
            return;
        switch (thumb.DBObject)
        {
            case uStorage.Data.Person _:
                this.BeginPersonRename(thumb, false, false);
                break;
            // A face uses the persons dropdown only while face selection is drawn; otherwise it
            // falls through to the plain text box.
            case FaceViewModel _ when this.ViewModel.DrawFlags.FacesSelection:
                this.BeginPersonRename(thumb, true, false);
                break;
            default:
                // The box width is the thumbnail size in DPI-independent units plus 6, e.g.
                // ThumbSize 150 at a scale factor of 1.5 gives 106.
                TextBox textBox = new TextBox()
                {
                    FontSize = 14.0,
                    Text = thumb.DBObject.GetName(),
                    TextAlignment = Microsoft.UI.Xaml.TextAlignment.Center,
                    Width = (double) System.Convert.ToInt32(this.bmClass.Settings.ThumbSize / FontManager.DPIScaleFactor + 6f),
                    Height = (double) System.Convert.ToInt32(20),
                    IsSpellCheckEnabled = false
                };
                // The whole current name is selected, so typing replaces it.
                textBox.SelectAll();
                textBox.LostFocus += new RoutedEventHandler(this.OnRenameBoxLostFocus);
                textBox.KeyUp += new Microsoft.UI.Xaml.Input.KeyEventHandler(this.OnRenameBoxKeyUp);
                // The box is added to Overlay1 before it is positioned and focused, and it sits 8
                // px below the thumbnail's bottom edge.
                this.Overlay1.Children.Add((UIElement) textBox);
                Canvas.SetLeft((UIElement) textBox, (double) this.ToLogicalPixels(thumb.DrawRect.X));
                Canvas.SetTop((UIElement) textBox, (double) this.ToLogicalPixels(thumb.DrawRect.Bottom + 8));
                textBox.Focus(FocusState.Programmatic);
                this.teEdit = textBox;
                // RenamingThumbnail records which thumbnail the commit applies to.
                this.ViewModel.RenamingThumbnail = thumb;
                // Renaming marks an edit as in progress. The lost-focus handler commits only
                // while this mode is set.
                this.ViewModel.ControlMode = ThumbViewMode.Renaming;
                break;
        }
    }

    private void OnRenameBoxLostFocus(object sender, RoutedEventArgs args)
    {
        // Once the rename has been cancelled the mode is None again, so a focus change caused by
        // removing the box does not commit it.
        if (this.ViewModel.ControlMode != ThumbViewMode.Renaming)
            return;
        this.EndInlineRename((string) null);
    }

    private void OnRenameBoxKeyUp(object sender, KeyRoutedEventArgs args)
    {
        // Escape cancels, and Enter commits through EndInlineRename; both mark the key handled.
        if (args.Key == VirtualKey.Escape)
        {
            args.Handled = true;
            this.CancelRename();
        }
        if (args.Key != VirtualKey.Enter)
            return;
        args.Handled = true;
        this.EndInlineRename((string) null);
    }
    
    private void InspectGroupObject(GroupInfo group)
    {
        IThumbObject dbObject = group.DBObject;
    }

    private void BeginPersonRename(ThumbInfo thumb, bool isFaceSelection, bool isSecondary)
    {
        // Before the list is rebuilt, the images on the previously built person items are cleared.
        if (this.bookedPeople != null)
        {
            foreach (PersonItem personItem in this.bookedPeople)
            {
                if (personItem.Image != (BitmapSource) null)
                    personItem.Image = (BitmapSource) null;
            }
        }
        // The dropdown lists all persons that pass IsSelectablePerson, each wrapped with its name
        // and Person.
        this.bookedPeople = FaceExtensions.PersonsAll("", false).Select<PersonItemModel, PersonItem>((System.Func<PersonItemModel, PersonItem>) (_ => new PersonItem { Name = _.Person.Name, Person = _.Person })).Where<PersonItem>((System.Func<PersonItem, bool>) (p => IsSelectablePerson(p))).ToList<PersonItem>();
        this.dropdown = new global::Calretec.WinUI.PersonsDropdown()
        {
            // The dropdown is at least 180 wide, or the thumbnail width in DPI-independent units
            // if that is larger.
            Width = (double) System.Math.Max(180f, thumb.DrawRect.Width / FontManager.DPIScaleFactor),
            IsTabStop = true
        };
        this.dropdown.Init(this.bookedPeople);
        this.dropdown.Loaded += new RoutedEventHandler(OnPersonsDropdownLoaded);
        this.Overlay1.Children.Add((UIElement) this.dropdown);
        Point point = new Point(System.Convert.ToInt32(thumb.DrawRect.X), System.Convert.ToInt32(thumb.DrawRect.Bottom));
        Canvas.SetLeft((UIElement) this.dropdown, (double) this.ToLogicalPixels(point.X));
        Canvas.SetTop((UIElement) this.dropdown, (double) this.ToLogicalPixels(point.Y));
        this.dropdown.Focus(FocusState.Pointer);
        // For a face selection the text starts as the linked person's name, which is null when the
        // face has no person; otherwise it is the object's own name.
        this.dropdown.Text = !isFaceSelection ? thumb.DBObject.GetName() : (thumb.DBObject as FaceViewModel)?.Person?.Name;
        this.dropdown.SelectAll();
        // Cancel from the dropdown goes to ReceiveReset and confirm goes to Receive.
        this.dropdown.OnCancelled += new System.EventHandler(this.ReceiveReset);
        this.dropdown.OnConfirmed += new System.EventHandler(this.Receive);
        // These three flags record which kind of person rename is open: direct, face selection, or
        // secondary.
        this.FontsLoaded = !isFaceSelection && !isSecondary;
        this.GroupFontRenderer = isFaceSelection;
        this.userFillingDoubleClick = isSecondary;
        this.ViewModel.RenamingThumbnail = thumb;
        this.ViewModel.ControlMode = ThumbViewMode.Renaming;
        // A redraw follows so the grid reflects the Renaming mode.
        this.Refresh();
    }
    
    private void CancelRename()
    {
        // The mode goes back to None before the overlay is cleared, so the focus loss caused by
        // removing the box finds no rename in progress.
        this.ViewModel.ControlMode = ThumbViewMode.None;
        this.ViewModel.RenamingThumbnail = (ThumbInfo) null;
        this.Captured = false;
        // Clearing Overlay1 removes whichever editor was open, the text box or the dropdown.
        this.Overlay1.Children.Clear();
        this.teEdit = (TextBox) null;
        this.FontsLoaded = false;
        this.GroupFontRenderer = false;
        this.userFillingDoubleClick = false;
        this.dropdown = (global::Calretec.WinUI.PersonsDropdown) null;
        this.dropdown = (global::Calretec.WinUI.PersonsDropdown) null;
        // Focus goes back to the view itself, so its key handling resumes after the editor is
        // gone.
        this.Focus(FocusState.Programmatic);
    }
}
