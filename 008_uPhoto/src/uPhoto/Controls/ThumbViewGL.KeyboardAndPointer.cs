/*
 * Turns keyboard and WinUI pointer input on the thumbnail grid into preview, delete, rename, open,
 * selection and scrolling actions. Pointer handlers on MasterGrid scale each position to physical
 * pixels and wrap it as a WinForms MouseEventArgs. They pass it to OnMouseDown, OnMouseUp,
 * OnMouseMove or OnMouseWheel and then refresh the view. The fields pt1 (press anchor), mouse_down
 * (latest pointer point), MouseButton and Captured are shared between these handlers.
 * ViewModel.ControlMode and Selection carry the result of a press into later handling. A release
 * counts as a click only when mouse_down still equals pt1.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using uCoreServices.Interfaces;

#nullable enable

namespace uPhoto.Controls;

public partial class ThumbViewGL : ThumbsView, System.IDisposable, uCoreServices.IThumbnailsView, IKeyEventReceiver
{
    /// <summary>
    /// Keys are handled on key-up. The first chain picks at most one of F11/F, Space, Delete or
    /// Escape, and Enter is checked on its own afterwards. Only the full-screen toggle and an
    /// Escape that clears a selection set Handled.
    /// </summary>
    protected void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
    {
        if (e.KeyCode == System.Windows.Forms.Keys.F11 || e.KeyCode == System.Windows.Forms.Keys.F)
        {
            ThumbKeyCommands.ToggleFullScreen();
            e.Handled = true;
        }
        else if (e.KeyCode == System.Windows.Forms.Keys.Space)
        {
            // Space tests the point of the last mouse position, mouse_down, not the selection, so the
            // preview follows the pointer.
            ThumbInfosss hit = FillContentThumbs(ToViewPoint(mouse_down));
            // Space does nothing unless an EventReplacer is set and the hit test landed on a
            // thumbnail.
            if (ViewModel.EventReplacer != null && hit.ThumbRect_Object != null)
            {
                dg.ShowPreview(hit.ThumbRect_Object, ViewModel.EventReplacer, this);
            }
        }
        else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
        {
            // ToList copies the selection at this moment, and the current modifier keys are passed
            // along with it to ThumbItemActions.Delete.
            System.Action<System.Collections.Generic.List<uCoreServices.Interfaces.IThumbObject>, System.Windows.Forms.Keys> deleteAction = ThumbItemActions.Delete;
            // The typed range variable makes the query cast each selection item to IThumbObject.
            System.Collections.Generic.IEnumerable<uCoreServices.Interfaces.IThumbObject> items = from uCoreServices.Interfaces.IThumbObject m in ViewModel.Selection select m;
            deleteAction(items.ToList(), GetModifierKeys());
        }
        else if (e.KeyCode == System.Windows.Forms.Keys.Escape && ViewModel.ControlMode == ThumbViewMode.None)
        {
            // Escape clears a non-empty selection first; only a second Escape, with nothing
            // selected, goes on to ThumbKeyCommands.GoBack.
            if (ViewModel.Selection.Count == 0)
            {
                ThumbKeyCommands.GoBack(this, null);
            }
            else
            {
                ViewModel.Selection.Clear();

                // Ok_Click(false) runs after Clear, so it sees an empty selection.
                Ok_Click(false);
                e.Handled = true;
            }
        }

        // Enter acts only in ControlMode None and looks at the first selected item only: videos,
        // then pictures, then anything else.
        if (e.KeyCode == System.Windows.Forms.Keys.Enter && ViewModel.ControlMode == ThumbViewMode.None)
        {
            if (ViewModel.Selection.Count > 0 && ViewModel.Selection[0].DBObject is uCoreServices.Interfaces.IVideoFile)
            {
                // The item is cast to the concrete uStorage.Data.VideoFile for
                // TestPictureStreamExists(false). When that returns false, Enter does nothing for
                // a video.
                if ((ViewModel.Selection[0].DBObject as uStorage.Data.VideoFile).TestPictureStreamExists(false))
                {
                    Calretec.Platform.Process.StartShell(
                        (ViewModel.Selection[0].DBObject as uStorage.Data.VideoFile).GetFullFileName(), null);
                    return;
                }
            }
            else if (ViewModel.Selection.Count > 0 && ViewModel.Selection[0].DBObject is uCoreServices.Interfaces.IPictureFile)
            {
                // A picture publishes ThumbsViewEnterHitImage for the first selected item. The
                // exception is a FaceViewModel with UnnamedCluster set, which goes to
                // OpenSelection like the other kinds.
                if (!(ViewModel.Selection[0].DBObject is uStorage.ViewModel.FaceViewModel) || !(ViewModel.Selection[0].DBObject as uStorage.ViewModel.FaceViewModel).UnnamedCluster)
                {
                    Calretec.BusinessLogic.Messages.Instance.Publish<ThumbsViewEnterHitImage>(new ThumbsViewEnterHitImage(ViewModel.Selection[0]));
                }
                else
                {
                    ThumbKeyCommands.OpenSelection(this, null);
                }
            }
            else
            {
                ThumbKeyCommands.OpenSelection(this, null);
            }
        }
    }

    /// <summary>
    /// Moves or extends the selection by key. It takes an edge index from the current selection,
    /// finds a target index, clamps it into range, and then selects either the target alone or the
    /// span to it. Finally it scrolls the moved end into view.
    /// </summary>
    private void MoveSelection(System.Windows.Forms.Keys key, bool extend)
    {
        if (ViewModel.Thumbs.Count == 0)
        {
            return;
        }

        int edgeIndex;

        bool backwards = false;
        // Backward keys start from the smallest selected index and forward keys from the largest.
        // For example, with selection 5..8 and 4 columns, Down targets 8+4=12 and Up targets
        // 5-4=1.
        if (key == System.Windows.Forms.Keys.Up || key == System.Windows.Forms.Keys.Left || key == System.Windows.Forms.Keys.Home
            || key == System.Windows.Forms.Keys.PageUp)
        {
            edgeIndex = (from m in ViewModel.Selection select m.Index).Min();
            backwards = true;
        }
        else
        {
            edgeIndex = (from m in ViewModel.Selection select m.Index).Max();
        }

        int targetIndex;
        // A key not listed in the switch leaves the target at 0.
        targetIndex = 0;

        switch (key)
        {
            case System.Windows.Forms.Keys.Down:
                targetIndex = edgeIndex + bmClass.Settings.ColumnCount;
                break;
            case System.Windows.Forms.Keys.Up:
                targetIndex = edgeIndex - bmClass.Settings.ColumnCount;
                break;
            case System.Windows.Forms.Keys.Left:
                targetIndex = edgeIndex - 1;
                break;
            case System.Windows.Forms.Keys.Right:
                targetIndex = edgeIndex + 1;
                break;
            case System.Windows.Forms.Keys.End:
                targetIndex = ViewModel.Thumbs.Count - 1;
                break;
            case System.Windows.Forms.Keys.Home:
                targetIndex = 0;
                break;
            case System.Windows.Forms.Keys.PageUp:
                // One page is ColumnCount times the rows that fit in PixelsHeight. With height
                // 600, ThumbSize 140, RowsInterval 10 and 5 columns, 4 rows fit, so PageUp from 30
                // targets 30-20=10.
                targetIndex = System.Convert.ToInt32(edgeIndex
                                                     - bmClass.Settings.ColumnCount
                                                     * (base.PixelsHeight / (bmClass.Settings.ThumbSize + bmClass.Settings.RowsInterval)));
                break;
            case System.Windows.Forms.Keys.PageDown:
                targetIndex = System.Convert.ToInt32(edgeIndex
                                                     + bmClass.Settings.ColumnCount
                                                     * (base.PixelsHeight / (bmClass.Settings.ThumbSize + bmClass.Settings.RowsInterval)));
                break;
        }

        // Moves past either end land on the first or last thumbnail. For example, Down from 18
        // with 4 columns in 20 thumbs gives 22, which is clamped to 19.
        if (targetIndex < 0)
        {
            targetIndex = 0;
        }
        else if (targetIndex >= ViewModel.Thumbs.Count)
        {
            targetIndex = ViewModel.Thumbs.Count - 1;
        }

        int scrollIndex;
        // The empty check at the top and the clamp make this condition hold whenever control
        // reaches it.
        if (targetIndex >= 0 && targetIndex <= ViewModel.Thumbs.Count - 1)
        {
            scrollIndex = 0;

            if (!extend)
            {
                // The thumbnail is found by its Index field, not by its list position. If no thumb
                // carries that Index, the selection is cleared.
                ThumbInfo target = (from m in ViewModel.Thumbs where m.Index == targetIndex select m).FirstOrDefault();
                if (target != null)
                {
                    ViewModel.Selection.SetContent([target]);
                }
                else
                {
                    ViewModel.Selection.Clear();
                }
            }
            else if (ViewModel.Selection.Count > 0)
            {
                System.Collections.Concurrent.ConcurrentBag<ThumbInfo> range = null;

                // The span covers both the old selection and the target, so extending never
                // shrinks the selection. For example, selection 5..8 with Left gives 4..8, and
                // with Right gives 5..9.
                int subShow = Math.Min(targetIndex,
                                       (from m in ViewModel.Selection
                                        select m.Index).Min());
                int addShow = Math.Max(targetIndex,
                                       (from m in ViewModel.Selection
                                        select m.Index).Max());
                range = new System.Collections.Concurrent.ConcurrentBag<ThumbInfo>();
                // The ConcurrentBag takes the parallel adds but keeps no order, so the result is
                // sorted by Index before it is stored.
                System.Threading.Tasks.Parallel.ForEach(ViewModel.Thumbs,
                                                        thumb =>
                                                        {
                                                            if (thumb.Index >= subShow && thumb.Index <= addShow)
                                                            {
                                                                range.Add(thumb);
                                                            }
                                                        });
                ViewModel.Selection.SetContent(range.OrderBy(m => m.Index).ToList());
                // The end of the span in the direction of travel is the one scrolled into view:
                // the first item when moving back, the last when moving forward.
                scrollIndex = (backwards ? 0 : ViewModel.Selection.Count - 1);
            }

            if (ViewModel.Selection.Count > 0)
            {
                // If the item's top is above the view top, it is placed RowsInterval below it. For
                // example, NativeY 300, ViewShift 400 and RowsInterval 10 give an offset of 290.
                if (ViewModel.Selection[scrollIndex].NativeY
                    < bmClass.Settings.ViewShift)
                {
                    SetViewShift(ViewModel.Selection[scrollIndex].NativeY - bmClass.Settings.RowsInterval);
                    ScrollToOffset(
                                   ViewModel.Selection[scrollIndex].NativeY - bmClass.Settings.RowsInterval);
                }

                // If the item's bottom is below the view bottom, the item ends RowsInterval above
                // it. For example, NativeY 900, ThumbSize 140, PixelsHeight 600 and ViewShift 200
                // give 1040 > 800, so the offset is 900+140-600+10=450.
                if (ViewModel.Selection[scrollIndex].NativeY + bmClass.Settings.ThumbSize
                    > bmClass.Settings.ViewShift + base.PixelsHeight)
                {
                    ScrollToOffset(System.Convert.ToInt32(
                                                          ViewModel.Selection[scrollIndex].NativeY
                                                          + bmClass.Settings.ThumbSize - base.PixelsHeight) + bmClass.Settings.RowsInterval);
                }
            }

            // The view is refreshed before Ok_Click(false), so any later handling sees the new scroll
            // position and selection.
            base.Refresh();
            Ok_Click(false);
        }
    }

    /// <summary>
    /// For example, pt1 (100,50) and mouse_down (40,80) give a rectangle at (40,50) sized 60 by 30.
    /// </summary>
    private System.Drawing.Rectangle GetSelectionRectangle()
    {
        // The corners are normalized with Min and Abs, so the rectangle is valid whichever way the
        // drag went from the press point pt1.
        return new System.Drawing.Rectangle(Math.Min(pt1.X,
                                            mouse_down.X),
                                            Math.Min(pt1.Y, mouse_down.Y), Math.Abs(pt1.X - mouse_down.X),
                                            Math.Abs(pt1.Y - mouse_down.Y));
    }

    /// <summary>
    /// Builds WinForms mouse arguments from a WinUI pointer point, using coordinates the caller has
    /// already scaled. A held button is picked in the order left, right, middle, X1, X2. The click
    /// count is fixed at 1.
    /// </summary>
    public static System.Windows.Forms.MouseEventArgs ToMouseEventArgs(Microsoft.UI.Input.PointerPoint e, double x,
                                                                       double y)
    {
        System.Windows.Forms.MouseButtons button = System.Windows.Forms.MouseButtons.None;
        if (e.Properties != null)
        {
            if (e.Properties.IsLeftButtonPressed)
            {
                button = System.Windows.Forms.MouseButtons.Left;
            }
            else if (e.Properties.IsRightButtonPressed)
            {
                button = System.Windows.Forms.MouseButtons.Right;
            }
            else if (e.Properties.IsMiddleButtonPressed)
            {
                button = System.Windows.Forms.MouseButtons.Middle;
            }
            else if (e.Properties.IsXButton1Pressed)
            {
                button = System.Windows.Forms.MouseButtons.XButton1;
            }
            else if (e.Properties.IsXButton2Pressed)
            {
                button = System.Windows.Forms.MouseButtons.XButton2;
            }
        }

        // On a release no button reports pressed, so the update kind names the left or right
        // button involved. Middle and X buttons give None here.
        if (button == System.Windows.Forms.MouseButtons.None)
        {
            button = e.Properties.PointerUpdateKind switch
            {
                Microsoft.UI.Input.PointerUpdateKind.LeftButtonPressed => System.Windows.Forms.MouseButtons.Left,
                Microsoft.UI.Input.PointerUpdateKind.LeftButtonReleased => System.Windows.Forms.MouseButtons.Left,
                Microsoft.UI.Input.PointerUpdateKind.RightButtonPressed => System.Windows.Forms.MouseButtons.Right,
                Microsoft.UI.Input.PointerUpdateKind.RightButtonReleased => System.Windows.Forms.MouseButtons.Right,
                _ => System.Windows.Forms.MouseButtons.None,
            };
        }

        // Convert.ToInt32 on a double rounds to the nearest integer, with ties going to even.
        return new System.Windows.Forms.MouseEventArgs(button, 1, System.Convert.ToInt32(x), System.Convert.ToInt32(y), e.Properties.MouseWheelDelta);
    }
    #region **********   Converters   *************

    private System.Drawing.Point ToPhysicalPoint(System.Drawing.Point point)
    {
        // Physical pixels are DIPs times RasterizationScale. At scale 1.5, (100,40) becomes
        // (150,60).
        return new System.Drawing.Point(System.Convert.ToInt32(point.X * base.XamlRoot.RasterizationScale),
                                        System.Convert.ToInt32(point.Y * base.XamlRoot.RasterizationScale));
    }

    private Windows.Foundation.Point ToPhysicalPoint(Windows.Foundation.Point point)
    {
        // This overload still rounds each coordinate to a whole number, although the point type
        // holds doubles.
        return new Windows.Foundation.Point(
                                            System.Convert.ToInt32(point.X * base.XamlRoot.RasterizationScale),
                                            System.Convert.ToInt32(point.Y * base.XamlRoot.RasterizationScale));
    }

    private System.Drawing.Point ToPhysicalPoint(Microsoft.UI.Input.PointerPoint e)
    {
        return new System.Drawing.Point(System.Convert.ToInt32(e.Position.X * base.XamlRoot.RasterizationScale),
                                        System.Convert.ToInt32(e.Position.Y * base.XamlRoot.RasterizationScale));
    }

    #endregion

    /// <summary>
    /// The context menu is hidden on every press. Only mouse pointers reach OnMouseDown, but touch
    /// and pen presses still run ApplySizes and Refresh.
    /// </summary>
    private void OnGridPointerPressed(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs args)
    {
        Calretec.BusinessLogic.Messages.Instance.Publish<ThumbnailsHideContextMenu>(new ThumbnailsHideContextMenu());
        if (args.Pointer.PointerDeviceType == Microsoft.UI.Input.PointerDeviceType.Mouse)
        {
            var location = ToPhysicalPoint(args.GetCurrentPoint(MasterGrid));
            OnMouseDown(ToMouseEventArgs(args.GetCurrentPoint(MasterGrid), location.X, location.Y));
        }

        bmClass.ApplySizes();
        base.Refresh();
    }

    private void OnGridPointerReleased(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs args)
    {
        if (args.Pointer.PointerDeviceType == Microsoft.UI.Input.PointerDeviceType.Mouse)
        {
            var location = ToPhysicalPoint(args.GetCurrentPoint(MasterGrid));
            OnMouseUp(ToMouseEventArgs(args.GetCurrentPoint(MasterGrid), location.X, location.Y));
            // This runs after OnMouseUp, so it compares the points as OnMouseUp leaves them. A
            // press and release at the same recorded point become a click.
            if (mouse_down == pt1)
            {
                OnMouseClick(ToMouseEventArgs(args.GetCurrentPoint(MasterGrid), location.X, location.Y),
                             args);
            }
        }

        bmClass.ApplySizes();
        base.Refresh();
    }

    private void OnGridPointerMoved(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs args)
    {
        if (args.Pointer.PointerDeviceType == Microsoft.UI.Input.PointerDeviceType.Mouse)
        {
            var location = ToPhysicalPoint(args.GetCurrentPoint(MasterGrid));
            OnMouseMove(ToMouseEventArgs(args.GetCurrentPoint(MasterGrid), location.X, location.Y),
                        args);
        }

        bmClass.ApplySizes();
        base.Refresh();
    }

    /// <summary>
    /// Wheel input is not filtered by device type and skips ApplySizes. Handled comes from
    /// OnMouseWheel, so a wheel event it does not handle keeps routing.
    /// </summary>
    private void OnGridPointerWheelChanged(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs args)
    {
        Calretec.BusinessLogic.Messages.Instance.Publish<ThumbnailsHideContextMenu>(new ThumbnailsHideContextMenu());
        var location = ToPhysicalPoint(args.GetCurrentPoint(MasterGrid));
        args.Handled = OnMouseWheel(ToMouseEventArgs(args.GetCurrentPoint(MasterGrid), location.X, location.Y));
        base.Refresh();
    }

    private void OnGridDoubleTapped(object sender, Microsoft.UI.Xaml.Input.DoubleTappedRoutedEventArgs args)
    {
        // A double tap reuses the stored mouse_down point, which is already in physical pixels,
        // with the left button and a wheel delta of 0.
        OnMouseDoubleClick(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1,
                                                                   mouse_down.X,
                                                                   mouse_down.Y,
                                                                   0));
    }

    private void OnGridPointerTracked(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs args)
    {
        // Tracked pointer events take the same path as OnGridPointerMoved.
        if (args.Pointer.PointerDeviceType == Microsoft.UI.Input.PointerDeviceType.Mouse)
        {
            var location = ToPhysicalPoint(args.GetCurrentPoint(MasterGrid));
            OnMouseMove(ToMouseEventArgs(args.GetCurrentPoint(MasterGrid), location.X, location.Y),
                        args);
        }

        bmClass.ApplySizes();
        base.Refresh();
    }

    private System.Windows.Forms.Keys GetModifierKeys()
    {
        // Control.ModifierKeys reads the keyboard state at the time of the call, not at the time
        // the event was raised.
        return System.Windows.Forms.Control.ModifierKeys;
    }

    private System.Drawing.Point ToViewPoint(System.Drawing.Point point)
    {
        // Returns an unchanged copy, so hit tests use the physical point directly.
        return new System.Drawing.Point(point.X, point.Y);
    }

    protected void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        Captured = true;
        // The press point is the anchor of the selection rectangle; mouse_down then follows the pointer
        // while the button is held.
        pt1 = (mouse_down = e.Location);
        MouseButton = e.Button;
        // A press in StudyFaceMode only leaves that mode and ends inline rename with null. It does
        // nothing else.
        if (ViewModel.ControlMode == ThumbViewMode.StudyFaceMode)
        {
            ViewModel.ControlMode = ThumbViewMode.None;
            EndInlineRename((string)null);
            return;
        }

        if (e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            // Only the left button hits targets, in this order: label rename (when no preview is
            // shown), group title, subtitle, group opener, group area, and then selection. The
            // first match ends the handling.
            ThumbInfosss hit = FillContentThumbs(ToViewPoint(e.Location));
            if (hit.TextRect_Select && !hit.Preview_Show)
            {
                BeginRename(hit.ThumbRect_Object);
                return;
            }

            if (hit.GroupTitle_Object != null)
            {
                // Returning here leaves the selection unchanged when Model.EditGate.CanEdit refuses the
                // object.
                if (!Model.EditGate.CanEdit(this, hit.GroupTitle_Object.DBObject))
                {
                    return;
                }

                InspectGroupObject(hit.GroupTitle_Object);
                return;
            }

            if (hit.GroupSubTitle_Object != null)
            {
                GroupSubtitleCommands.OnSubtitleClick(hit.GroupSubTitle_Object, null);
                return;
            }

            if (hit.GroupOpener_Object != null)
            {
                // The opener toggles collapse and recalculates geometry, while a click in the
                // group area only expands the group.
                hit.GroupOpener_Object.IsCollapsed = !hit.GroupOpener_Object.IsCollapsed;
                RecalculateGeometry(default(int?));
                return;
            }

            if (hit.GroupRect_Object != null)
            {
                hit.GroupRect_Object.IsCollapsed = false;
                return;
            }

            // At this point pt1 equals mouse_down, so the selection rectangle starts with zero
            // size at the press point.
            ViewModel.SelectionRect = GetSelectionRectangle();
            // The switch matches the exact modifier value. Shift alone adds to the selection, Ctrl
            // alone leaves ControlMode as it is, and combinations such as Ctrl+Shift take the
            // default branch.
            switch (GetModifierKeys())
            {
                case System.Windows.Forms.Keys.Shift:
                    ViewModel.ControlMode = ThumbViewMode.AddingSelection;
                    break;
                case System.Windows.Forms.Keys.Control:
                    break;
                default:
                    {
                        // A press on empty space starts a replacing rubber band. A press on an
                        // unselected thumbnail makes it the only selection, while a press on a
                        // selected one keeps the whole selection for dragging.
                        ThumbInfo thumb = FillContentThumbs(ToViewPoint(mouse_down)).ThumbRect_Object;
                        if (thumb == null)
                        {
                            ViewModel.ControlMode = ThumbViewMode.ReplacingSelection;
                        }
                        else
                        {
                            if (!ViewModel.Selection.Contains(thumb))
                            {
                                ViewModel.Selection.SetContent([thumb]);
                            }

                            ViewModel.ControlMode =
                                ViewModel.Selection.Contains(thumb)
                                    ? ThumbViewMode.DragingSelection
                                    : ThumbViewMode.ReplacingSelection;
                        }

                        break;
                    }
            }

            // Replacing mode highlights only what FillContent(false) returns. Adding mode shows
            // the existing selection joined with those highlights. Other modes leave
            // VisibleHighlights as they were.
            System.Collections.Generic.List<ThumbInfo> highlights = FillContent(false);
            if (ViewModel.ControlMode == ThumbViewMode.ReplacingSelection)
            {
                ViewModel.VisibleHighlights = new System.Collections.Generic.List<ThumbInfo>(highlights);
                return;
            }

            if (ViewModel.ControlMode == ThumbViewMode.AddingSelection)
            {
                ViewModel.VisibleHighlights = new System.Collections.Generic.List<ThumbInfo>(ViewModel.Selection.Union(highlights));
            }
        }
    }
}
