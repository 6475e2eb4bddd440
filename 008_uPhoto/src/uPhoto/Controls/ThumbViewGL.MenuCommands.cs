/*
 * Handles the thumbnail view's context-menu clicks and the messages that refresh, resize, select
 * or remove thumbnails. Menu handlers read the clicked MenuFlyoutItem's Tag, which holds either
 * one ThumbInfo or a list of them, and pass it with this view to ThumbMenuCommands. Receive
 * overloads adjust sizes through bmClass, clear caches, edit thumbnails or the selection, and call
 * base.Refresh where the drawing must be rebuilt. The Send helpers wrap a thumbnail, true and a
 * ThumbConfirmation into a tuple for ThumbMenuCommands.ApplySelectRequest.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.OrthoView;
using Calretec.UI.UIBlocks;
using Calretec.ViewModels;
using Calretec.WinUI;
using Calretec.WinUI.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uStorage;
using uStorage.Data;
using uStorage.ViewModel;
using Windows.Storage;

namespace uPhoto.Controls
{
    public partial class ThumbViewGL : Calretec.WinUI.ThumbsView, IDisposable, uCoreServices.IThumbnailsView, Calretec.WinUI.Infrastructure.IKeyEventReceiver
    {
        #region MenuItems

        void OpenFolder_MenuClick(object e, RoutedEventArgs k)
        {
            // The sender must be a MenuFlyoutItem or the dereference throws; a Tag that is not a
            // List<ThumbInfo> becomes null instead of throwing, because 'as' is used.
            var thumbList = (e as MenuFlyoutItem)!.Tag as List<ThumbInfo>;
            ThumbMenuCommands.OpenFolders(this, thumbList);
        }
        void OpenFile_MenuClick(object e, RoutedEventArgs k)
        {
            var thumb = (e as MenuFlyoutItem)!.Tag as ThumbInfo;
            ThumbMenuCommands.OpenFile(this, thumb);
        }

        void OpenFolders_MenuClick(object e, RoutedEventArgs k)
        {
            // ToList copies the current selection, so later selection changes do not alter what is
            // opened; the copy is then wrapped in a one-item Tuple, not passed as a bare list.
            var list = ViewModel.Selection.ToList();
            ThumbMenuCommands.OpenFolders(this, new Tuple<List<ThumbInfo>>(list));
        }
        void OpenLocation_MenuClick(object e, RoutedEventArgs k)
        {
            var thumb = (e as MenuFlyoutItem)!.Tag as ThumbInfo;
            ThumbMenuCommands.OpenLocation(this, thumb);
        }
        void OpenThumb_MenuClick(object e, RoutedEventArgs k)
        {
            var thumb = (e as MenuFlyoutItem)!.Tag as ThumbInfo;
            ThumbMenuCommands.OpenThumb(this, thumb);
        }
        #endregion MenuItems

        #region Received Commands

        private void Receive(ThumbnailsViewRefresh e)
        {
            // Sizes are applied before the refresh so the redraw uses them; unlike the options
            // refresh below, they are not recomputed first.
            bmClass.ApplySizes();
            base.Refresh();
        }
        private void Receive(ThumbnailsViewOptionsRefresh e)
        {
            // Text caches are cleared and sizes recomputed before being applied, so changed
            // options reach both text rendering and layout before the redraw.
            CanvasTextRenderer.ClearCaches();
            bmClass.UpdateSizes();
            bmClass.ApplySizes();
            base.Refresh();
        }
        private void Receive(Layout_Square_Toggle e)
        {
            // Inverts the current flag: when DrawFlags.SquareMode is false, SetSquareMode(true) is
            // called, and the reverse.
            SetSquareMode(!ViewModel.DrawFlags.SquareMode);
        }
        private void Receive(RemoveThumbnails e)
        {
            RemoveThumbnails(e.objects);
        }
        private void Receive(ThumbnailsClearThumbs e)
        {
            ClearThumbs();
        }
        private void Receive(ThumbnailsUpdateThumbnail e)
        {
            this.SetVisualThumbProperties(e.obj, e.new_part);
        }
        private void Receive(ThumbnailsSetRowInterval e)
        {
            // Only the setting changes here; this message triggers no refresh.
            bmClass.Settings.RowsInterval = e.Interval;
        }
        private void Receive(ThumbnailsSetFirstVisibleThumbnail e)
        {
            this.Scroll(e.thumb);
        }
        private void Receive(ThumbnailsSetSelection e)
        {
            this.FillSelection(e.selection, e.all);
        }
        private void Receive(ThumbnailsViewRefreshWithThumbnails e)
        {
            RefreshNewThumbnails();
        }

        private void Receive(Calretec.BusinessLogic.ThumbnailsSetFacesViewMode e)
        {
            // Stores the faces display mode from the message's Tag, then redraws so thumbnails are
            // drawn with it.
            this.Faces_ShowFullPhotos = e.Tag;
            base.Refresh();
        }
        void Receive(ThumbInfo? e)
        {
            // Finds the group that holds the thumbnail and removes it from that group's list; e is
            // assumed non-null.
            ViewModel.GroupOfThumb(e).Thumbnails.Remove(e!);
        }
        void Receive(object? e, EventArgs k)
        {
            // Both this handler and ReceiveReset cancel any inline rename by passing a null name
            // to EndInlineRename.
            this.EndInlineRename((string?)null);
        }
        void ReceiveReset(object? e, EventArgs k)
        {
            this.EndInlineRename((string?)null);
        }

        #region Select commands

        void SendIgnore(ThumbInfo e)
        {
            // Among the Send helpers, only the ThumbConfirmation value differs; the flag is true
            // in every one.
            ThumbMenuCommands.ApplySelectRequest(this, new Tuple<ThumbInfo, bool, ThumbConfirmation>(e, true, ThumbConfirmation.Ignore));
        }
        void Remove_MenuClick(object e, RoutedEventArgs k)
        {
            // Reuses the existing click handler, passing sender and args through unchanged.
            RemoveFromCurrentStackConfirmed_Click(e, k);
        }
        void Reset_MenuClick(object e, RoutedEventArgs k)
        {
            UndoFaceEdits_Click(e, k);
        }

        void SendSelectThumbnail(ThumbInfo e)
        {
            ThumbMenuCommands.ApplySelectRequest(this, new Tuple<ThumbInfo, bool, ThumbConfirmation>(e, true, ThumbConfirmation.SelectThumbnail));
        }

        void SendSelectAllFaces(ThumbInfo e)
        {
            ThumbMenuCommands.ApplySelectRequest(this, new Tuple<ThumbInfo, bool, ThumbConfirmation>(e, true, ThumbConfirmation.SelectAllFaces));
        }

        void SendSelectAllPeople(ThumbInfo e)
        {
            ThumbMenuCommands.ApplySelectRequest(this, new Tuple<ThumbInfo, bool, ThumbConfirmation>(e, true, ThumbConfirmation.SelectAllPeople));
        }

        void SendSelectAllMAD(ThumbInfo e)
        {
            ThumbMenuCommands.ApplySelectRequest(this, new Tuple<ThumbInfo, bool, ThumbConfirmation>(e, true, ThumbConfirmation.SelectAllMAD));
        }

        void SendDateTimeOriginal(ThumbInfo e)
        {
            ThumbMenuCommands.ApplySelectRequest(this, new Tuple<ThumbInfo, bool, ThumbConfirmation>(e, true, ThumbConfirmation.SelectAllMAD));
        }

        void SendLastWriteTime(ThumbInfo e)
        {
            ThumbMenuCommands.ApplySelectRequest(this, new Tuple<ThumbInfo, bool, ThumbConfirmation>(e, true, ThumbConfirmation.SelectThumbnail));
        }

        void SelectFolder_MenuClick(object e, RoutedEventArgs k)
        {
            // Starts a rename on the first selected thumbnail; First throws
            // InvalidOperationException when the selection is empty.
            BeginPersonRename(ViewModel.Selection.First(), false, false);
        }

        void GetDateTimeOriginal_MenuClick(object e, RoutedEventArgs k)
        {
            // The Tag is cast with 'as', so a Tag that is not a ThumbInfo passes null on into the
            // request tuple.
            SendDateTimeOriginal((e as MenuFlyoutItem)!.Tag as ThumbInfo);
        }
        void GetLastWriteTime_MenuClick(object e, RoutedEventArgs k)
        {
            SendLastWriteTime((e as MenuFlyoutItem)!.Tag as ThumbInfo);
        }
        void ShowThumb_MenuClick(object e, RoutedEventArgs k)
        {
            OpenThumb_MenuClick(e, k);
        }

        #endregion Select commands

        #endregion Received Commands

        /// <summary>
        /// Carries a drag's file paths and a System.Drawing.Bitmap; both are public fields and stay
        /// null until assigned.
        /// </summary>
        public class DragDropArg
        {
            public string[] FilesList;
            public System.Drawing.Bitmap DragingImage;
        }

        /// <summary>
        /// Delegate type pairing a sender with a DragDropArg for drag handling from this view.
        /// </summary>
        public delegate void GetDragDropObject(object sender, ThumbViewGL.DragDropArg e);
    }
}
