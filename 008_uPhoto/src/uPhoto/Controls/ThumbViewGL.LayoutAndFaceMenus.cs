using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks.Dataflow;
using Microsoft.UI.Composition.Interactions;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uCoreServices.Interfaces;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.ViewModel;

namespace uPhoto.Controls
{
    /// <summary>
    /// Highlights, the group layout after a geometry change, the scroll world, thumbnail loading
    /// and the face menus' remaining handlers.
    /// </summary>
    public partial class ThumbViewGL
    {
        /// <summary>The thumbnails a search marked (nothing in the tree marks any); Clear returns the empty set to apply.</summary>
        private readonly HighlightSet SearchHighlights = new HighlightSet();

        /// <summary>The scroll tracker of the composition world; none is made, so it stays null.</summary>
        private InteractionTracker _tracker;

        private sealed class HighlightSet
        {
            public List<ThumbInfo> Clear() => new List<ThumbInfo>();
        }

        /// <summary>Shows the given thumbnails as highlighted.</summary>
        private void ApplyHighlights(IEnumerable<ThumbInfo> highlights)
        {
            ViewModel.VisibleHighlights = new List<ThumbInfo>(highlights);
        }

        /// <summary>Drops every highlight; refresh draws the view again.</summary>
        private void ResetAllHighlights(bool refresh)
        {
            ViewModel.VisibleHighlights = new List<ThumbInfo>();
            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>Lays the content out again so the scroll world is just as high as the content.</summary>
        private void SetMinimalPanelSize()
        {
            RecalculateGeometry();
        }

        /// <summary>Sets the height of the scroll world, in physical pixels.</summary>
        private void WorldHeightSet(int height, double coefficient)
        {
            WorldHeight = height;
        }

        /// <summary>After the layout changed: the visible groups get their header images.</summary>
        private void UpdateGroupLayout()
        {
            foreach (GroupInfo group in ViewModel.Groups.Where(g => g.IsVisible))
            {
                UpdateGroupGLImage(group);
            }
        }

        /// <summary>The groups are about to be replaced: their header images are freed.</summary>
        private void UpdateGroupImages()
        {
            foreach (GroupInfo group in ViewModel.Groups)
            {
                group.glImage?.Free();
                group.glImage = null;
            }
        }

        /// <summary>The groups of the given thumbnails (or only the given group) get their header images again.</summary>
        private void UpdateGroupImagesFromThumbs(List<ThumbInfo> thumbs, GroupInfo only)
        {
            foreach (GroupInfo group in ViewModel.Groups.Where(g => only == null || g == only))
            {
                if (group.Thumbnails != null && group.Thumbnails.Any(thumbs.Contains))
                {
                    group.glImage?.Free();
                    group.glImage = null;
                    UpdateGroupGLImage(group);
                }
            }
        }

        /// <summary>Runs an action on the UI thread (work of a worker thread that touches the view).</summary>
        private void ScheduleUIMessage(Action<ThumbViewGL> action)
        {
            DispatcherQueue?.TryEnqueue(() => action(this));
        }

        /// <summary>Sets what a new thumbnail shows; decode queues its raster for decoding.</summary>
        private void SetVisualThumbProperties(ThumbInfo thumb, bool placeholder, bool decode = true)
        {
            thumb.Name = thumb.DBObject?.GetName();
            thumb.EffectType = thumb.DBObject?.GetEffectType() ?? thumb.EffectType;
            if (decode && thumb.Raster == null)
            {
                DataflowBlock.Post(ThumbsPipeline.RasterBlock, thumb);
            }
        }

        /// <summary>The first thumbnails in view show at once: name and placeholder, raster from the pipeline.</summary>
        private void SetMomentalThumbProperties(ThumbInfo thumb)
        {
            SetVisualThumbProperties(thumb, true);
        }

        /// <summary>The prefetched thumbnails are in: the loaded handler runs and the view is drawn, on the UI thread.</summary>
        private void LoadAllThumbnails(EventHandler loaded)
        {
            ScheduleUIMessage(view =>
            {
                loaded?.Invoke(view, EventArgs.Empty);
                view.Refresh();
            });
        }

        /// <summary>Queues the raster of every thumbnail that has none yet.</summary>
        private void LoadAllThumbnailsInBackground()
        {
            foreach (ThumbInfo thumb in ViewModel.Thumbs.ToList())
            {
                if (thumb.Raster == null)
                {
                    DataflowBlock.Post(ThumbsPipeline.RasterBlock, thumb);
                }
            }
        }

        /// <summary>Scrolls so that the last selected thumbnail is in view.</summary>
        private void EnsureLastSelectedPictureVisible(bool refresh)
        {
            if (ViewModel.Selection.Count > 0)
            {
                Scroll(ViewModel.Selection[ViewModel.Selection.Count - 1].DBObject);
            }

            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>Shift+1, 2 or 3 selects the thumbnails of the first, second or third group.</summary>
        private void SelectGroup(System.Windows.Forms.KeyEventArgs e)
        {
            int index = e.KeyCode - System.Windows.Forms.Keys.D1;
            if (index >= 0 && index < ViewModel.Groups.Count)
            {
                ViewModel.Selection.SetContent(ViewModel.Groups[index].Thumbnails);
                Refresh();
            }
        }

        /// <summary>The pointer is evaluated again after the layout changed under it.</summary>
        private void MasterGrid_PointerMoved(bool layoutChanged = false)
        {
            Refresh();
        }

        /// <summary>People offered in the rename dropdown: those with a name.</summary>
        private bool IsSelectablePerson(Calretec.BusinessLogic.OrthoView.PersonItem person)
        {
            return !string.IsNullOrEmpty(person.Name);
        }

        /// <summary>The rename dropdown takes the keyboard once it is shown.</summary>
        private void OnPersonsDropdownLoaded(object sender, RoutedEventArgs e)
        {
            dropdown?.Focus(FocusState.Programmatic);
        }

        /// <summary>Leaving confirming in Manual mode: the view returns to plain mode.</summary>
        private void HandleFaceOptOut()
        {
            ViewModel.ControlMode = ThumbViewMode.None;
            Refresh();
        }

        /// <summary>Renames the person of a face stack.</summary>
        private void StackRenamer(FaceViewModel face, string name, bool allowMerge)
        {
            RenamePerson(face.Person, name, allowMerge);
        }

        /// <summary>The person list changed (merge, delete): the grid is laid out again.</summary>
        private void RefreshPersons(bool recalculate)
        {
            if (recalculate)
            {
                RecalculateGeometry(ViewShift);
            }
            else
            {
                bmClass.ApplySizes();
            }

            Refresh();
        }

        /// <summary>"This is not ...": the face's suggested person is rejected and the face leaves the stack.</summary>
        private void RemoveFromCurrentStackConfirmed(ThumbInfo thumb)
        {
            if (thumb?.DBObject is FaceViewModel face)
            {
                face.SaveChanges(false);
                RemoveThumb(thumb);
            }
        }

        private void ShowRenamingOptions_RemoveCurrentFaceFromStack_Click(object sender, RoutedEventArgs e)
        {
            InitiateConfirmPersonRename();
            List<ThumbInfo> list = ViewModel.Selection.Count > 0 ? ViewModel.Selection.ToList() : new List<ThumbInfo> { cache_about_selection_thumb };
            list.ForEach(RemoveFromCurrentStackConfirmed);
            Refresh();
        }

        /// <summary>Undo in cluster mode: the face's decision is taken back.</summary>
        private void UnConfirmFace(ThumbInfo thumb)
        {
            if (thumb?.DBObject is FaceViewModel face)
            {
                face.SaveChanges(false);
            }
        }

        /// <summary>Undo on an unnamed stack: the face's decision is taken back.</summary>
        private void UnConfirmUnnamedFace(ThumbInfo thumb)
        {
            UnConfirmFace(thumb);
        }

        /// <summary>Undo on a named person: the face no longer belongs to the person shown and leaves the view.</summary>
        private void UnConfirmPersonFace(ThumbInfo thumb)
        {
            UnConfirmFace(thumb);
            RemoveThumb(thumb);
        }

        /// <summary>"Delete person": asks first, then deletes the person and drops its thumbnail.</summary>
        private void ShowRenamingOptions_DeletePersonPrepare_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as MenuFlyoutItem)?.Tag is ThumbInfo thumb && ActionHandlers.Action_DeletePersonFrom(new List<IThumbObject> { thumb.DBObject }))
            {
                RemoveThumb(thumb);
                RefreshPersons(true);
            }
        }

        /// <summary>"Merge stacks": the people of the chosen face stacks are merged into the first one.</summary>
        private void ShowRenamingOptions_Merge_Click(object sender, RoutedEventArgs e)
        {
            List<Person> persons = ((sender as MenuFlyoutItem)?.Tag as List<ThumbInfo> ?? new List<ThumbInfo>())
                .Select(x => (x.DBObject as FaceViewModel)?.Person ?? x.DBObject as Person)
                .Where(x => x != null).Distinct().ToList();
            if (persons.Count > 1)
            {
                DB.DBInstance.ExecCommand(new Faces_PersonMerge(persons[0], persons.Skip(1).ToList()));
                RefreshPersons(true);
            }
        }

        /// <summary>"Export photos with ...": the export dialog for the photos of the chosen people.</summary>
        private void ExportPhotosWith_Click(object sender, RoutedEventArgs e)
        {
            ShowExportDialog((sender as MenuFlyoutItem)?.Tag as List<ThumbInfo>, false);
        }

        /// <summary>"Export person clips": the export dialog, cutting the faces out.</summary>
        private void ExportPersonClips_Click(object sender, RoutedEventArgs e)
        {
            ShowExportDialog((sender as MenuFlyoutItem)?.Tag as List<ThumbInfo>, true);
        }

        private static void ShowExportDialog(List<ThumbInfo> list, bool cutFaces)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }

            Calretec.UI.frmExportPhotos form = new Calretec.UI.frmExportPhotos { CutFaces = cutFaces };
            form.OnStartExportDelegate += (path, ui, resize, rawToJpeg) => ExportActions.ExportPeople(list, path, ui, resize, rawToJpeg);
            form.Init(0, list.Count);
            form.ShowDialog();
        }
    }
}
