/*
 * Turns pointer input on the thumbnail grid into view-model changes and paints the grid. Each
 * handler converts the pointer location with ToViewPoint and hit-tests it with FillContentThumbs,
 * or collects the thumbnails inside the selection rectangle with FillContent(false). The results
 * update Selection, ControlMode, SelectionRect, VisibleHighlights, HoveredThumb and EventReplacer,
 * and a selection change is usually followed by Ok_Click(false). The handlers share the Captured
 * and MouseButton fields and the points pt1 and mouse_down. OnMouseMove writes the latest pointer
 * position into mouse_down, and OnMouseUp compares that with pt1 to tell a drag from a click.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using uStorage;
using static uStorage.DB;
using uStorage.Data;
using uStorage.Data.Interfaces;
using uStorage.ViewModel;
using Calretec.ViewModels;
using Calretec.BusinessLogic;
using Calretec.WinUI.Infrastructure;
using Calretec.WinUI.ViewModels;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;

namespace uPhoto.Controls
{
    public partial class ThumbViewGL : Calretec.WinUI.ThumbsView, IDisposable, IThumbnailsView, IKeyEventReceiver
    {
        /// <summary>
        /// Ends a press. Capture and button are cleared first. In read-only mode it returns at
        /// once, so ControlMode, SelectionRect and the highlights stay as they are. Otherwise a
        /// left release commits the rubber band for the current mode, and every non-read-only
        /// release then resets mode, rectangle and highlights.
        /// </summary>
        protected void OnMouseUp(MouseEventArgs e)
        {
            this.Captured = false;
            this.MouseButton = MouseButtons.None;
            if (base.ViewModel.ControlMode == ThumbViewMode.ReadOnly)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // The rectangle is stored before FillContent(false) runs, and the list it returns
                // is what the rest of this method treats as the thumbnails inside it.
                base.ViewModel.SelectionRect = this.GetSelectionRectangle();
                List<ThumbInfo> mouseSelectionRectThumbnails = this.FillContent(false);
                if (base.ViewModel.ControlMode == ThumbViewMode.ReplacingSelection)
                {
                    // The two Except calls compare the sets both ways, so the selection is
                    // replaced and Ok_Click raised only when they differ. For example, selection
                    // {1,2} and rectangle {1,2} change nothing, while {1,2} against {1} replaces
                    // it.
                    if (base.ViewModel.Selection.Except(mouseSelectionRectThumbnails).Any() || mouseSelectionRectThumbnails.Except(base.ViewModel.Selection).Any())
                    {
                        base.ViewModel.Selection.SetContent(mouseSelectionRectThumbnails);
                        this.Ok_Click(false);
                    }
                }
                else if (base.ViewModel.ControlMode == ThumbViewMode.AddingSelection)
                {
                    // If the pointer ended away from pt1, this was a drag. The rectangle's
                    // thumbnails are unioned into the selection, but an empty rectangle clears the
                    // whole selection.
                    if (this.pt1 != this.mouse_down)
                    {
                        if (mouseSelectionRectThumbnails.Count > 0)
                        {
                            base.ViewModel.Selection.SetContent(base.ViewModel.Selection.Union(mouseSelectionRectThumbnails));
                        }
                        else
                        {
                            base.ViewModel.Selection.Clear();
                        }
                    }
                    else
                    {
                        // No movement, so this is a click that extends a range. The thumbnail
                        // under the pointer counts only when the rectangle caught nothing and
                        // something is already selected.
                        ThumbInfosss wd = this.FillContentThumbs(this.ToViewPoint(this.mouse_down));
                        if (!mouseSelectionRectThumbnails.Any() && wd.ThumbRect_Object != null && base.ViewModel.Selection.Any())
                        {
                            mouseSelectionRectThumbnails.Add(wd.ThumbRect_Object);
                        }

                        if (mouseSelectionRectThumbnails.Any())
                        {
                            // The range runs from the lowest to the highest selected Index and is
                            // stretched to include the first hit. For example, selected indexes
                            // {5,7} and a click on 12 give a=5, b=12, so every thumb from 5 to 12
                            // is selected. With an empty selection, a and b both equal the first
                            // hit's Index.
                            int a = ((base.ViewModel.Selection.Count > 0) ? base.ViewModel.Selection.Min((ThumbInfo t) => t.Index) : mouseSelectionRectThumbnails[0].Index);
                            int b = ((base.ViewModel.Selection.Count > 0) ? base.ViewModel.Selection.Max((ThumbInfo t) => t.Index) : mouseSelectionRectThumbnails[0].Index);
                            int value = mouseSelectionRectThumbnails[0].Index;
                            a = Math.Min(value, a);
                            b = Math.Max(value, b);
                            // ConcurrentBag is used because Parallel.ForEach calls the body from
                            // several threads at once. The bag keeps no order.
                            ConcurrentBag<ThumbInfo> selection = new ConcurrentBag<ThumbInfo>();
                            IEnumerable<ThumbInfo> thumbs = base.ViewModel.Thumbs;
                            Action<ThumbInfo> body = (ThumbInfo t) =>
                            {
                                if (t.Index >= a && t.Index <= b)
                                {
                                    selection.Add(t);
                                }
                            };
                            Parallel.ForEach(thumbs, body);
                            base.ViewModel.Selection.SetContent(selection);
                        }
                        else
                        {
                            base.ViewModel.Selection.Clear();
                        }
                    }
                    // In adding mode Ok_Click runs even when the selection did not change, unlike
                    // the replacing branch.
                    this.Ok_Click(false);
                }
            }
            base.ViewModel.ControlMode = ThumbViewMode.None;
            base.ViewModel.SelectionRect = new Rectangle(0, 0, 0, 0);
            base.ViewModel.VisibleHighlights.Clear();
        }

        /// <summary>
        /// Handles a single click with one hit-test. A left click may open a preview, and Ctrl
        /// alone toggles the hit thumb's membership. A right click fixes the selection and then
        /// picks which menu or renaming options to show.
        /// </summary>
        protected void OnMouseClick(MouseEventArgs e, global::Microsoft.UI.Xaml.Input.PointerRoutedEventArgs args)
        {
            // Stays false unless the face branch below sets it.
            bool flag = default(bool);
            ThumbInfosss wd = this.FillContentThumbs(this.ToViewPoint(e.Location));
            if (e.Button == MouseButtons.Left)
            {
                if (wd.Preview_Show)
                {
                    global::ThumbItemActions.Preview.Invoke(wd.ThumbRect_Object.DBObject);
                }
                // The equality test means Ctrl must be the only modifier held; Ctrl+Shift does not
                // toggle.
                if (this.GetModifierKeys() == Keys.Control && wd.ThumbRect_Object != null)
                {
                    HashSet<ThumbInfo> hashSet = base.ViewModel.Selection.ToHashSet<ThumbInfo>();
                    if (hashSet.Contains(wd.ThumbRect_Object))
                    {
                        hashSet.Remove(wd.ThumbRect_Object);
                    }
                    else
                    {
                        hashSet.Add(wd.ThumbRect_Object);
                    }
                    base.ViewModel.Selection.SetContent(hashSet);
                    this.Ok_Click(false);
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right-clicking an unselected thumb makes it the only selection. Right-clicking
                // one already selected keeps a multi-selection so the menu acts on all of them.
                // Right-clicking empty space clears the selection.
                if (wd.ThumbRect_Object != null && !base.ViewModel.Selection.Contains(wd.ThumbRect_Object))
                {
                    base.ViewModel.Selection.SetContent([wd.ThumbRect_Object]);
                }
                else if (wd.ThumbRect_Object == null)
                {
                    base.ViewModel.Selection.Clear();
                }
                if (!base.ViewModel.ConfirmingFaces)
                {
                    // Person objects get merge options. A FaceViewModel gets renaming options in
                    // Face mode and non-hypothesis options in Person or PersonToFace mode.
                    // Anything else, including empty space, gets the shared context menu through a
                    // published message.
                    if (wd.ThumbRect_Object?.DBObject is Person)
                    {
                        this.ShowRenamingOptions_Merge_Click(Enumerable.ToList<ThumbInfo>(base.ViewModel.Selection), wd.ThumbRect_Object, args);
                    }
                    else if (wd.ThumbRect_Object?.DBObject is FaceViewModel && base.ViewModel.FacesSelectionMode == FacesSelectionMode.Face)
                    {
                        this.ShowRenamingOptions(Enumerable.ToList<ThumbInfo>(base.ViewModel.Selection), wd.ThumbRect_Object, args);
                    }
                    else
                    {
                        if (wd.ThumbRect_Object?.DBObject is FaceViewModel)
                        {
                            FacesSelectionMode facesSelectionMode = base.ViewModel.FacesSelectionMode;
                            flag = (facesSelectionMode == FacesSelectionMode.Person || facesSelectionMode == FacesSelectionMode.PersonToFace);
                        }
                        if (flag)
                        {
                            this.ShowRenamingOptions_NonHypothesis_Click(Enumerable.ToList<ThumbInfo>(base.ViewModel.Selection), wd.ThumbRect_Object, args);
                        }
                        else
                        {
                            if (wd.ThumbRect_Object != null && !base.ViewModel.Selection.Contains(wd.ThumbRect_Object))
                            {
                                base.ViewModel.Selection.SetContent([wd.ThumbRect_Object]);
                            }
                            Messages.Instance.Publish(new ThumbnailsShowContextMenu(this, Enumerable.ToList<ThumbInfo>(base.ViewModel.Selection), wd.ThumbRect_Object, args, SharedMenu));
                        }
                    }
                }
                else if (wd.ThumbRect_Object != null)
                {
                    this.ShowRenamingOptions_NonHypothesis_Click(Enumerable.ToList<ThumbInfo>(base.ViewModel.Selection), wd.ThumbRect_Object, args);
                }
            }
            base.ViewModel.ControlMode = ThumbViewMode.None;
        }

        /// <summary>
        /// Tracks the pointer. While the left button is captured it refreshes the rubber-band
        /// highlights and may start a drag. When not captured it sets the hovered thumb and lets
        /// the pointer scrub through the pictures behind an album, smart album or face cluster.
        /// </summary>
        protected void OnMouseMove(MouseEventArgs e, global::Microsoft.UI.Xaml.Input.PointerRoutedEventArgs pointer)
        {
            // mouse_down always holds the latest pointer position, not the press point.
            this.mouse_down = e.Location;
            if (base.ViewModel.ControlMode == ThumbViewMode.ReadOnly)
            {
                return;
            }
            if (this.Captured && this.MouseButton == MouseButtons.Left)
            {
                this.UpdateSelectionHighlights();
                // A drag starts once the pointer is more than 8 pixels from pt1 on either axis.
                // For example, pt1 (100,100) and pointer (105,110) give a Y distance of 10, so the
                // thumb under pt1 is dragged.
                if (base.ViewModel.ControlMode == ThumbViewMode.DragingSelection && (Math.Abs(this.mouse_down.X - this.pt1.X) > 8 || Math.Abs(this.mouse_down.Y - this.pt1.Y) > 8))
                {
                    this.StartThumbDrag(this.FillContentThumbs(this.ToViewPoint(this.pt1)).ThumbRect_Object, pointer);
                }
            }
            if (this.Captured)
            {
                return;
            }
            // Hover handling runs only with no active mode, except while faces are being
            // confirmed.
            if (base.ViewModel.ControlMode != ThumbViewMode.None)
            {
                if (!base.ViewModel.ConfirmingFaces)
                {
                    return;
                }
            }
            ThumbInfosss wd = this.FillContentThumbs(this.ToViewPoint(this.mouse_down));
            ThumbInfo gql = wd.ThumbRect_Object;
            // Set even when null, so hovering empty space clears the hovered thumb.
            base.ViewModel.HoveredThumb = gql;
            if (gql != null)
            {
                if (!wd.TextRect_Select)
                {
                    // Each query runs inside its own DBSessionRead block. If the object matches
                    // several of these type checks, the later query's list replaces the earlier
                    // one.
                    List<IThumbObject> source = null;
                    if (gql.DBObject is IPictureFileParent)
                    {
                        using (DBSessionRead session = new DBSessionRead())
                        {
                            source = DBInstance.Executor.PictureFileParent_GetPictures(gql.DBObject as PictureFileParent).Cast<IThumbObject>().ToList();
                        }
                    }
                    if (gql.DBObject is SmartAlbum)
                    {
                        using (DBSessionRead dBSessionRead2 = new DBSessionRead())
                        {
                            source = DBInstance.Executor.SmartAlbum_GetPictures(gql.DBObject as SmartAlbum).Cast<IThumbObject>().ToList();
                        }
                    }
                    if (gql.DBObject is FaceViewModel && base.ViewModel.DrawFlags.FacesSelection)
                    {
                        using (DBSessionRead dBSessionRead3 = new DBSessionRead())
                        {
                            source = DBInstance.Executor.Faces_Cluster_GetFiles((gql.DBObject as FaceViewModel).Person).Keys.Cast<IThumbObject>().ToList();
                        }
                    }
                    if (source != null && source.Count > 0)
                    {
                        // Scrubbing applies only to Scan, Collage and DynamicCollage thumbs or
                        // when faces are being selected. Any other thumb falls through and drops
                        // the replacer.
                        if (wd.ThumbRect_Object.EffectType == SpecialEffect.Scan || wd.ThumbRect_Object.EffectType == SpecialEffect.Collage || wd.ThumbRect_Object.EffectType == SpecialEffect.DynamicCollage || base.ViewModel.DrawFlags.FacesSelection)
                        {
                            source = Enumerable.ToList<IThumbObject>(from t in source
                                                                     orderby t.SortDate
                                                                     select t);
                            // The pointer's horizontal offset within the thumb, as a fraction of
                            // ThumbSize, picks an item from the date-sorted list. For example,
                            // ThumbSize 200, DrawRect.X 100, pointer X 150 and 8 items give
                            // 50/200*8 = 2. Convert.ToInt32 rounds, so X 199 gives 3.96, which
                            // becomes 4.
                            int num = Convert.ToInt32(((double)this.mouse_down.X - (double)wd.ThumbRect_Object.DrawRect.X) / (double)this.bmClass.Settings.ThumbSize * (double)source.Count);
                            // Past the right edge the index is clamped to the last item. A pointer
                            // left of the thumb gives a negative value, which the next check
                            // skips.
                            num = Math.Min(num, source.Count - 1);
                            // The replacer is rebuilt only when the picked object differs by
                            // reference, so moving within one slice does no new loading.
                            if (num >= 0 && !ReferenceEquals(base.ViewModel.EventReplacerObject, source[num]))
                            {
                                // The old replacer's image is freed before it is overwritten.
                                base.ViewModel.EventReplacer?.glImage.Free();
                                base.ViewModel.EventReplacer = ThumbInfo.CreateThumbInfoEmpty(source[num], false);
                                Messages.Instance.Publish(new ContextSetEventReplacer(base.ViewModel.EventReplacer.DBObject));
                                this.DrawGroup(base.ViewModel.EventReplacer, true, true);
                                // Only these three effect types load an image here. A Face thumb
                                // also copies its FaceRect.
                                if (wd.ThumbRect_Object.EffectType == SpecialEffect.Scan || wd.ThumbRect_Object.EffectType == SpecialEffect.Collage)
                                {
                                    base.ViewModel.EventReplacer.glImage = global::EventReplacerImages.Instance().LoadImage(base.ViewModel.EventReplacer, BasicConstant.ThumbnailSize);
                                }
                                else if (wd.ThumbRect_Object.EffectType == SpecialEffect.DynamicCollage)
                                {
                                    base.ViewModel.EventReplacer.glImage = global::EventReplacerImages.Instance().LoadImage(base.ViewModel.EventReplacer);
                                    base.ViewModel.EventReplacer.EffectType = SpecialEffect.DynamicCollage;
                                }
                                else if (wd.ThumbRect_Object.EffectType == SpecialEffect.Face)
                                {
                                    base.ViewModel.EventReplacer.glImage = global::EventReplacerImages.Instance().LoadImage(base.ViewModel.EventReplacer);
                                    base.ViewModel.EventReplacer.EffectType = SpecialEffect.Face;
                                    base.ViewModel.EventReplacer.FaceRect = wd.ThumbRect_Object.FaceRect;
                                }
                                // The replacer takes the hovered thumb's rectangle and Index so it
                                // is drawn in that thumb's place.
                                base.ViewModel.EventReplacer.DrawRect = wd.ThumbRect_Object.DrawRect;
                                base.ViewModel.EventReplacer.Index = wd.ThumbRect_Object.Index;
                            }
                            // Returning here keeps the replacer; every other hover path ends in
                            // DropEventReplacer.
                            return;
                        }
                    }
                    DropEventReplacer();
                }
                else
                {
                    DropEventReplacer();
                }
            }
            else
            {
                DropEventReplacer();
            }
        }

        /// <summary>
        /// Returns true only when the wheel was used for zoom or spacing. Only the sign of Delta
        /// matters, not its size.
        /// </summary>
        protected bool OnMouseWheel(MouseEventArgs e)
        {
            this.Captured = false;
            if (base.ViewModel.ControlMode == ThumbViewMode.ReadOnly)
            {
                return false;
            }
            int num = e.Delta < 0 ? -1 : 1;
            if (this.GetModifierKeys() == Keys.Shift)
            {
                // Each Shift notch makes four 4-pixel steps, 16 pixels in all, and sizes are
                // applied after every step. The view shift is then applied again so the position
                // follows the new size.
                for (int i = 0; i < 4; i++)
                {
                    this.SetThumbSize(ThumbSize + 4 * num, true);
                    this.bmClass.ApplySizes();
                }
                this.SetViewShift(this.bmClass.Settings.ViewShift);
                return true;
            }
            if (this.GetModifierKeys() == Keys.Alt)
            {
                // Alt steps the Density value by one and then rebuilds the geometry before spacing
                // listeners are told.
                ThumbSpacing = (Calretec.UI.Density)((int)ThumbSpacing + num);
                this.RecalculateGeometry(null);
                global::dg.SpacingChanged(this);
                return true;
            }
            // Any other modifier combination, or none, leaves the event unhandled.
            return false;
        }

        /// <summary>
        /// A double-click resets the mode and opens the thumb under the pointer, but only if an
        /// Open action is set.
        /// </summary>
        protected void OnMouseDoubleClick(MouseEventArgs e)
        {
            this.Captured = false;
            if (base.ViewModel.ControlMode == ThumbViewMode.ReadOnly)
            {
                return;
            }
            base.ViewModel.ControlMode = ThumbViewMode.None;
            ThumbInfo gql = this.FillContentThumbs(this.ToViewPoint(e.Location)).ThumbRect_Object;
            if (gql != null)
            {
                global::ThumbItemActions.Open?.Invoke(this, gql);
            }
        }

        /// <summary>
        /// Leaving only drops capture; ControlMode and the selection rectangle stay as they are.
        /// </summary>
        protected void OnMouseLeave(EventArgs e)
        {
            this.Captured = false;
        }

        /// <summary>
        /// Previews what the release will produce. Replacing shows only the rectangle's thumbs,
        /// adding shows their union with the selection, and inverting shows the symmetric
        /// difference. For example, selection {1,2,3} and rectangle {3,4} highlight {1,2,4}.
        /// </summary>
        private void UpdateSelectionHighlights()
        {
            base.ViewModel.SelectionRect = this.GetSelectionRectangle();
            List<ThumbInfo> thumbsInSelectionRect = this.FillContent(false);
            if (base.ViewModel.ControlMode == ThumbViewMode.ReplacingSelection)
            {
                base.ViewModel.VisibleHighlights = new List<ThumbInfo>(thumbsInSelectionRect);
            }
            else if (base.ViewModel.ControlMode == ThumbViewMode.AddingSelection)
            {
                base.ViewModel.VisibleHighlights = new List<ThumbInfo>(base.ViewModel.Selection.Union(thumbsInSelectionRect));
            }
            else if (base.ViewModel.ControlMode == ThumbViewMode.InvertingSelection)
            {
                base.ViewModel.VisibleHighlights = new List<ThumbInfo>(base.ViewModel.Selection.Except(thumbsInSelectionRect).Union(thumbsInSelectionRect.Except(base.ViewModel.Selection)));
            }
        }

        /// <summary>
        /// Draws in layers: background, thumbnails, group headers, then the selection rectangle on
        /// top whenever a rubber-band mode is active.
        /// </summary>
        public override void OnDrawContent(CanvasDrawingSession ds)
        {
            try
            {
                ds.Clear(Calretec.WinUI.Theme.Current.SolidBackgroundFillColorTertiaryBrush);
                ds.TextAntialiasing = CanvasTextAntialiasing.ClearType;
                this.DrawThumbnails(new CanvasTextRenderer
                {
                    drawingSession = ds
                });
                this.DrawGroupHeaders(new CanvasTextRenderer
                {
                    drawingSession = ds
                });
                if (ViewModel.ControlMode == ThumbViewMode.ReplacingSelection || ViewModel.ControlMode == ThumbViewMode.AddingSelection || ViewModel.ControlMode == ThumbViewMode.InvertingSelection)
                {
                    ds.FillRectangle(
                        DrawConvertorsExtension.Rect(ViewModel.SelectionRect),
                        DrawConvertorsExtension.Opacity(Calretec.WinUI.Theme.Current.AccentFillColorSelectedTextBackgroundBrush, 128));

                    ds.DrawRectangle(
                        DrawConvertorsExtension.Rect(ViewModel.SelectionRect),
                        Calretec.WinUI.Theme.Current.AccentFillColorDefaultBrush);
                }
                if (FontsLoaded)
                {
                    ThumbInfo thumbInfo = (ThumbInfo)(object)ViewModel.RenamingThumbnail;
                    Point point = new Point(Convert.ToInt32(thumbInfo.DrawRect.X + thumbInfo.DrawRect.Width / 2 - 103), Convert.ToInt32(thumbInfo.DrawRect.Bottom - 40));
                }
            }
            catch (Exception ex)
            {
                // An exception's text is logged only when it differs from the last one logged, so
                // a repeating paint failure writes one entry. The exception is still rethrown
                // either way.
                if (string.IsNullOrEmpty(ViewModel.LastOnPaintExceptionString) || ex.ToString() != ViewModel.LastOnPaintExceptionString)
                {
                    ViewModel.LastOnPaintExceptionString = ex.ToString();
                    Logger.Append(ViewModel.LastOnPaintExceptionString);
                }
                throw;
            }
        }
    }
}
