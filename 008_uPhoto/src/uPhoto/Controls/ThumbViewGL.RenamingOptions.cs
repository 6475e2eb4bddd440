/*
 * Drives renaming and per-face editing for person and face thumbnails, using context menus,
 * number-key shortcuts and an inline editor. The menu builders put the affected thumbnails in each
 * item's Tag, and the click handlers read them back from there. The keyboard path builds a
 * MenuFlyoutItem that is never shown and calls the same handlers directly. Rename, merge and cover
 * handlers share state through cache_about_selection, cache_about_selection_thumb and the
 * FontsLoaded, GroupFontRenderer and userFillingDoubleClick flags. EndInlineRename reads that
 * state and then resets it.
 */
using Calretec.ViewModels;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using uCoreServices;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Controls;
using Windows.Foundation;
using Windows.UI;
using WinUiControls = Calretec.WinUI;
using uPhoto;
using uStorage;
using uStorage.Data;
using uCoreServices.Interfaces;
using Calretec.BusinessLogic.OrthoView;
using uStorage.ViewModel;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace uPhoto.Controls
{
    /// <summary>
    /// User control displaying the base screen, showing thumbnails and their info.
    /// </summary>
    public partial class ThumbViewGL : ThumbsView, IDisposable, IThumbnailsView, IKeyEventReceiver
    {

        #region Inline Rename        

        /// <summary>
        /// Finishes an inline edit. It resolves the final name, then takes exactly one of three
        /// branches, or none, chosen by the mode flags. If no flag is set, only the file rename
        /// above runs. Example: with no dropdown selection and typed text " x ", the name used is
        /// "x".
        /// </summary>
        void EndInlineRename(string? newText)
        {
            // Mode and overlay are reset before any prompt, so a No answer at either
            // duplicate-name prompt leaves the view out of edit mode. In that case the return
            // skips the flag and cache reset at the end.
            ViewModel.ControlMode = ThumbViewMode.None;

            Overlay1.Children.Clear();

            var text = newText;
            // An empty or null argument falls back to the editor's text, preferring dropdown over teEdit.
            // One of the two must be non-null here.
            if (string.IsNullOrEmpty(newText))
            {
                if (dropdown != null)
                    text = dropdown.Text;
                else
                    text = teEdit!.Text;
            }

            text = text.Trim();
            if (ViewModel.RenamingThumbnail != null)
            {
                // The file is renamed only when none of FontsLoaded, GroupFontRenderer and userFillingDoubleClick is set; those modes are
                // handled by the branches below.
                if (!FontsLoaded && !GroupFontRenderer && !userFillingDoubleClick)
                    Model.Renamer.RenameFile(ViewModel.RenamingThumbnail.GetDBObject, text);
            }

            // Person-rename branch: the thumbnail's DB object is itself a Person. A dropdown
            // selection wins over the typed text.
            if (FontsLoaded)
            {
                PersonItem selected = dropdown.SelectedPerson;
                string name = (selected != null) ?
                    (selected.Person as Person).Name :
                    text;

                List<Person> existingPersons = new List<Person>();

                // The person list is read inside a DBSessionRead that is disposed right after the
                // query; the empty list created above is simply replaced.
                using (DBSessionRead s = new DBSessionRead())
                    existingPersons = DB.DBInstance.Executor.Faces_GetPersons();

                // The match ignores case, and the reference comparison leaves out the person being
                // renamed. Changing only the letter case of its own name therefore gives no
                // prompt.
                if (existingPersons.FirstOrDefault(x => (object)x != ViewModel.RenamingThumbnail.GetDBObject && x.Name?.ToLower() == name?.ToLower()) != null)
                {
                    // Answering No leaves the person's name unchanged.
                    if (MessageBox.Show(TR.Faces.There_is_another_person_with_the_same_name, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }

                RenamePerson((Person)ViewModel.RenamingThumbnail.GetDBObject, name, true);
            }
            else if (GroupFontRenderer && !userFillingDoubleClick)
            {
                FaceViewModel renamingFace = (FaceViewModel)ViewModel.RenamingThumbnail.GetDBObject;

                PersonItem selected = dropdown.SelectedPerson;
                string newName = (selected != null) ?
                        (selected.Person as Person).Name :
                        text;

                List<Person> existingPersons = new List<Person>();

                using (DBSessionRead s = new DBSessionRead())
                    existingPersons = DB.DBInstance.Executor.Faces_GetPersons();

                // This check compares against every stored person without excluding any, so
                // matching any existing name, even the one just picked from the dropdown, brings
                // up the prompt.
                if (existingPersons.FirstOrDefault(x => x.Name?.ToLower() == newName?.ToLower()) != null)
                {
                    if (MessageBox.Show(TR.Faces.There_is_another_person_with_the_same_name, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }

                StackRenamer(renamingFace, newName, true);

                ViewModel.Person = renamingFace.Person;

                bmClass.UpdateSizes();
                bmClass.ApplySizes();
                this.Refresh();
            }
            else if (userFillingDoubleClick)
            {
                PersonItem selected = dropdown.SelectedPerson;
                string name = (selected != null) ?
                    (selected.Person as Person).Name :
                    text;

                // A selected person with a non-zero ObjID counts as already stored, so each face
                // goes into the confirmed cache. Otherwise the name is only added to PersonsList,
                // and the Contains check keeps it from being added twice.
                if (selected != null && (selected.Person as Person).ObjID != 0)
                {
                    cache_about_selection.ForEach(e => Model.ThumbInfoExam0.InsertToConfirmedCache(e, name));
                }
                else
                {
                    if (!Calretec.Models.ApplicationModel.CurrentModel.PersonsList.Contains(name))
                        Calretec.Models.ApplicationModel.CurrentModel.PersonsList.Add(name);
                }

                // Every cached face is queued as known under the name first and only then removed
                // from the view, so both steps cover the same list.
                cache_about_selection.ForEach(e => Model.KnownThumbExam0.InsertKnownFaceToQue(e, name));
                cache_about_selection.ForEach(RemoveThumb);
            }

            // Every completed path clears the rename state so the next BeginPersonRename starts
            // fresh.
            teEdit = null;
            dropdown = null;
            ViewModel.RenamingThumbnail = null;
            Captured = false;
            FontsLoaded = false;
            GroupFontRenderer = false;
            userFillingDoubleClick = false;
            cache_about_selection = null;

            this.Refresh();

            // Focus is returned to this control once the editor is gone.
            Focus(FocusState.Programmatic);
        }

        // A function to trigger GUI state of confirmation and update viewmodels
        public void Face_StartConfirming()
        {
            // Enters confirming mode directly, without raising the confirming-started event that
            // InitiateConfirmPersonRename raises.
            ViewModel.ConfirmingFaces = true;

            Faces_ShowFullPhotos = "0";
        }

        /// <summary>
        /// Leaves confirming mode; HandleFaceOptOut runs only when the control mode is Manual.
        /// </summary>
        public void Face_DoneConfirming()
        {
            ViewModel.ConfirmingFaces = false;

            if (ViewModel.ControlMode == ThumbViewMode.Manual)
                HandleFaceOptOut();
        }

        // Call this to allow for name changes and deletion.
        void ShowRenamingOptions(List<ThumbInfo> list, ThumbInfo t, PointerRoutedEventArgs k)
        {
            // t.DBObject must be a FaceViewModel. Unnamed clusters get the short menu, and every
            // other face gets the person menu.
            if ((t.DBObject as FaceViewModel).UnnamedCluster)
            {
                ShowRenamingOptions_UnnamedCluster(list, t, k);
            }
            else
            {
                ShowRenamingOptionsCustomPerson(list, t, k);
            }
        }

        /// <summary>
        /// Builds a four-item flyout: assign name, remove from stack, delete from library and undo.
        /// The Ctrl1 to Ctrl3 labels match the D1 to D3 keys handled below.
        /// </summary>
        void ShowRenamingOptions_UnnamedCluster(List<ThumbInfo> list, ThumbInfo t, PointerRoutedEventArgs k)
        {
            MenuFlyoutItem mif;

            MenuFlyout mf = new MenuFlyout();
            // The label asks for a first name when the current Person is null or has no name;
            // otherwise it offers a different one. The Tag is a tuple of the list and the clicked
            // thumbnail, which is what the rename handler casts it to.
            MenuFlyoutItem item = new MenuFlyoutItem
            {
                Text = (ViewModel.Person == null || string.IsNullOrEmpty(ViewModel.Person.Name)) ?
                    TR.Faces.Assign_a_name_Ctrl1 :
                    TR.Faces.Assign_a_different_Ctrl1,
                Tag = new Tuple<List<ThumbInfo>, ThumbInfo>(list, t)
            };
            item.Click += ShowRenamingOptions_NonHypothesis_Click;

            mf.Items.Add(item);

            mif = new MenuFlyoutItem
            {
                Text = (TR.Faces.Remove_this_Face_From_Stack_Ctrl2),
                Tag = list
            };
            mif.Click += RemoveFromCurrentStackConfirmed_Click;
            mf.Items.Add(mif);

            mif = new MenuFlyoutItem
            {
                Text = (TR.Faces.Delete_this_face_from_the_Library_Ctrl3),
                Tag = list
            };
            mif.Click += RemoveFromLibraryConfirmed_Click;
            mf.Items.Add(mif);

            mif = new MenuFlyoutItem
            {
                Text = (TR.frmPleaseRegister.Undo_changes),
                Tag = list
            };
            mif.Click += UndoFaceEdits_Click;
            mf.Items.Add(mif);
            // The flyout opens at the pointer position, measured relative to this control.
            mf.ShowAt(this, k.GetCurrentPoint(this).Position);
        }


        /// <summary>
        /// Keyboard form of the menus: D1 starts a rename, D2 removes from the current stack and D3
        /// deletes from the library, all acting on the whole selection. Any other key does nothing.
        /// </summary>
        void ShowRenamingOptions(KeyEventArgs k)
        {
            var t = ViewModel.Selection.FirstOrDefault(t => t.DBObject is FaceViewModel);
            if (t == null) return;
            // Because && binds tighter than ||, this runs either for a face in Cluster mode or
            // whenever faces are being confirmed.
            if (t?.DBObject is FaceViewModel && ViewModel.FacesSelectionMode == FacesSelectionMode.Cluster || ViewModel.ConfirmingFaces)
            {
                // This item is never shown; it only carries a Tag shaped like the one the real
                // menu item has. The handlers are then called with null event args, which they do
                // not read.
                MenuFlyoutItem? mif = new MenuFlyoutItem();

                if (k.KeyCode == Keys.D1)
                {
                    mif.Tag = new Tuple<List<ThumbInfo>, ThumbInfo>(ViewModel.Selection.ToList(), t);
                    ShowRenamingOptions_NonHypothesis_Click(mif, null);
                }
                else if (k.KeyCode == Keys.D2)
                {
                    mif.Tag = ViewModel.Selection.ToList();
                    RemoveFromCurrentStackConfirmed_Click(mif, null);
                }
                else if (k.KeyCode == Keys.D3)
                {
                    mif.Tag = ViewModel.Selection.ToList();
                    RemoveFromLibraryConfirmed_Click(mif, null);
                }
            }
        }

        /// <summary>
        /// Person-face menu. Cover photo is enabled only for a single selection, and its Tag is the
        /// thumbnail, not the list. Confirm appears only for hypothesis faces, and "This is not"
        /// appears only when a current Person exists.
        /// </summary>
        void ShowRenamingOptionsCustomPerson(List<ThumbInfo> list, ThumbInfo t, PointerRoutedEventArgs k)
        {
            MenuFlyoutItem mif;

            MenuFlyout mf = new MenuFlyout();

            mif = new MenuFlyoutItem
            {
                Text = (TR.Faces.Make_Cover_Photo),
                Tag = t,
                IsEnabled = list.Count == 1,
            };
            mif.Click += ShowAssignAsCover_Click;
            mf.Items.Add(mif);

            //create confirm button
            if ((t.DBObject as FaceViewModel).Hypothesis)
            {
                // The label includes HypothesisPerson's name, so a hypothesis face must carry that
                // person.
                mif = new MenuFlyoutItem
                {
                    Text = TR.Faces.Confirm + " " + (t.DBObject as FaceViewModel).HypothesisPerson.Name + "?",
                    Tag = list
                };
                mif.Click += ShowRenamingOptions_ConfirmHypothesis_Click;
                mf.Items.Add(mif);
            }

            mif = new MenuFlyoutItem
            {
                Text = (TR.Faces.Assign_a_different_Ctrl1),
                Tag = new Tuple<List<ThumbInfo>, ThumbInfo>(list, t)
            };
            mif.Click += ShowRenamingOptions_NonHypothesis_Click;
            mf.Items.Add(mif);

            if (ViewModel.Person != null)
            {
                mif = new MenuFlyoutItem
                {
                    Text = string.Format(TR.Faces.This_is_not, ViewModel.Person.Name),
                    Tag = list
                };
                mif.Click += RemoveFromCurrentStackConfirmed_Click;
                mf.Items.Add(mif);
            }

            mif = new MenuFlyoutItem
            {
                Text = (TR.Faces.Delete_this_face_from_the_Library_Ctrl3),
                Tag = list,
            };
            mif.Click += RemoveFromLibraryConfirmed_Click;
            mf.Items.Add(mif);

            mif = new MenuFlyoutItem
            {
                Text = (TR.frmPleaseRegister.Undo_changes),
                Tag = list
            };
            mif.Click += UndoFaceEdits_Click;
            mf.Items.Add(mif);

            mf.ShowAt(this, k.GetCurrentPoint(this).Position);
        }

        /// <summary>
        /// Builds a flyout for a single face or for several stacks; an export submenu is appended
        /// in both cases. p is taken from the first thumbnail, so list order decides which person
        /// is named.
        /// </summary>
        void ShowRenamingOptions_NonHypothesis_Click(List<ThumbInfo> list, ThumbInfo t, PointerRoutedEventArgs k)
        {
            Person p = list.Count > 0 ? (list.First().DBObject as FaceViewModel).Person : null;
            FaceViewModel fvm = (t.DBObject as FaceViewModel);

            MenuFlyout mf = new MenuFlyout();
            if (list.Count == 1)
            {
                MenuFlyoutItem mif;
                // For one unnamed cluster the only item offered is removing the stack.
                if (fvm.UnnamedCluster)
                {
                    mif = new MenuFlyoutItem
                    {
                        Text = (TR.Faces.Remove_Stack),
                    };
                    mif.Click += RemoveThisStack_Click;
                    mif.IsEnabled = list.Count == 1;
                    mif.Tag = t;
                }
                else
                {
                    // A person whose name is not empty first gets a "This is not" item, added
                    // right away. The cover item below is then added after it at the shared Add
                    // call.
                    if (p.Name != string.Empty)
                    {
                        mif = new MenuFlyoutItem
                        {
                            Text = string.Format(TR.Faces.This_is_not, p.Name)
                        };
                        mif.Click += ShowRenamingOptions_RemoveCurrentFaceFromStack_Click;
                        mf.Items.Add(mif);

                        mif.IsEnabled = list.Count > 0;
                    }

                    mif = new MenuFlyoutItem
                    {
                        Text = (TR.Faces.Make_Cover_Photo),
                    };
                    mif.Click += ShowAssignAsCover_Click;
                    mif.IsEnabled = list.Count == 1;
                    mif.Tag = t;
                }
                mf.Items.Add(mif);
            }
            else
            {
                //allow to merge
                var mif = new MenuFlyoutItem
                {
                    Text = (TR.Faces.Merge_Stacks),
                    IsEnabled = list.Count > 1,
                    Tag = list
                };
                mif.Click += ShowRenamingOptions_Merge_Click;
                mf.Items.Add(mif);
            }

            mf.Items.Add(new MenuFlyoutSeparator());
            mf.Items.Add(CreateMenuFlyoutSubItem_ExportPhotos(list));
            mf.ShowAt(this, k.GetCurrentPoint(this).Position);
        }

        /// <summary>
        /// Each call builds a new submenu whose two items both carry the same list, so every flyout
        /// gets its own instances.
        /// </summary>
        private MenuFlyoutSubItem CreateMenuFlyoutSubItem_ExportPhotos(List<ThumbInfo> list)
        {
            MenuFlyoutSubItem mis = new()
            {
                Text = TR.frmExportPhotos.Export_photos,
                Tag = list
            };

            var exportWith = new MenuFlyoutItem
            {
                Text = TR.frmExportPhotos.Export_photos_with,
                Tag = list
            };
            exportWith.Click += ExportPhotosWith_Click;
            mis.Items.Add(exportWith);

            var exportClips = new MenuFlyoutItem
            {
                Text = TR.frmExportPhotos.Export_person_clips,
                Tag = list
            };
            exportClips.Click += ExportPersonClips_Click;
            mis.Items.Add(exportClips);

            return mis;
        }

        void RequestFaces_Click(object e, RoutedEventArgs k)
        {
            // Raises the faces request with flag true; the item's Tag must be a List of ThumbInfo.
            OnFacesRequested(this, new Tuple<List<ThumbInfo>, bool>((e as MenuFlyoutItem)!.Tag as List<ThumbInfo>, true));
        }

        void RequestFacesUnflagged_Click(object e, RoutedEventArgs k)
        {
            // Same request with flag false.
            OnFacesRequested(this, new Tuple<List<ThumbInfo>, bool>((e as MenuFlyoutItem)!.Tag as List<ThumbInfo>, false));
        }

        /// <summary>
        /// Raises the confirming-started event only on the change from false to true, so several
        /// handlers in a row raise it once.
        /// </summary>
        void InitiateConfirmPersonRename()
        {
            if (!ViewModel.ConfirmingFaces)
            {
                ViewModel.ConfirmingFaces = true;
                OnConfirmingFacesStarted(this, null);
            }
        }

        void ShowRenamingOptions_ConfirmHypothesis_Click(object e, RoutedEventArgs k)
        {
            // The Tag must be the list set by the confirm item.
            List<ThumbInfo> items = ((e as MenuFlyoutItem)!.Tag as List<ThumbInfo>)!;

            InitiateConfirmPersonRename();
            items.ForEach(ConfirmFace);
        }

        /// <summary>
        /// sender can be a real menu item or the hidden item from the keyboard path; both carry a
        /// list in Tag.
        /// </summary>
        void RemoveFromCurrentStackConfirmed_Click(object? sender, RoutedEventArgs? e)
        {
            InitiateConfirmPersonRename();

            ((sender as MenuFlyoutItem)!.Tag as List<ThumbInfo>)!.ForEach(RemoveFromCurrentStackConfirmed);
        }

        void RemoveFromLibraryConfirmed_Click(object? sender, RoutedEventArgs? e)
        {
            InitiateConfirmPersonRename();

            ((sender as MenuFlyoutItem)!.Tag as List<ThumbInfo>)!.ForEach(RemoveFromLibraryConfirmed);
        }

        void ShowRenamingOptions_NonHypothesis_Click(object? sender, RoutedEventArgs? e)
        {
            InitiateConfirmPersonRename();

            var data = ((sender as MenuFlyoutItem)!.Tag as Tuple<List<ThumbInfo>, ThumbInfo>)!;
            // cache_about_selection keeps the whole selection so EndInlineRename can apply the name to every face in
            // it.
            cache_about_selection = data.Item1;
            // Starts the inline editor on the clicked thumbnail. EndInlineRename later reads the
            // cached list.
            BeginPersonRename(data.Item2, true, true);
        }

        /// <summary>
        /// In Cluster mode every face is unconfirmed the same way. In SingleStack mode the undo
        /// used depends on whether the current Person has a name, so ViewModel.Person must not be
        /// null there. Other modes do nothing.
        /// </summary>
        void UndoFaceEdits_Click(object e, RoutedEventArgs k)
        {
            var list = (e as MenuFlyoutItem).Tag as List<ThumbInfo>;
            if (ViewModel.FacesSelectionMode == FacesSelectionMode.Cluster)
            {
                list.ForEach(UnConfirmFace);
                return;
            }

            if (ViewModel.FacesSelectionMode == FacesSelectionMode.SingleStack)
            {
                if (string.IsNullOrEmpty((ViewModel.Person as Person).Name))
                {
                    list.ForEach(UnConfirmUnnamedFace);
                }
                else
                {
                    list.ForEach(UnConfirmPersonFace);
                }
            }
        }


        /// <summary>
        /// Person-level menu. Rename needs exactly one selected person and merge needs more than
        /// one. The cover item has no enabled rule, and its handler does nothing unless an event
        /// replacer object is set.
        /// </summary>
        void ShowRenamingOptions_Merge_Click(List<ThumbInfo> list, ThumbInfo t, PointerRoutedEventArgs k)
        {
            MenuFlyout mf;
            MenuFlyoutItem mif;
            int count = list.Count;

            // cache_about_selection_thumb keeps the clicked thumbnail for the merge, cover and delete handlers that run
            // later.
            cache_about_selection_thumb = t;

            mf = new MenuFlyout();

            mif = new MenuFlyoutItem
            {
                Text = TR.General.Rename,
            };
            mif.Click += ShowRenamingOptions_RenamePerson_Click;
            mif.IsEnabled = count == 1;
            mf.Items.Add(mif);

            mf.Items.Add(new MenuFlyoutSeparator());

            mif = new MenuFlyoutItem();
            mif.Text = TR.Faces.Merge_People;
            mif.Click += ShowRenamingOptions_MergeIntoPerson_Click;
            mif.IsEnabled = count > 1;
            mf.Items.Add(mif);

            mif = new MenuFlyoutItem();
            mif.Text = (TR.Faces.Make_Cover_Photo);
            mif.Click += ShowRenamingOptions_AssignAsCover_Click;

            mf.Items.Add(mif);

            mf.Items.Add(new MenuFlyoutSeparator());

            mf.Items.Add(CreateMenuFlyoutSubItem_ExportPhotos(list));

            mf.Items.Add(new MenuFlyoutSeparator());

            mif = new MenuFlyoutItem();
            mif.Text = TR.Faces.Delete_Person;
            mif.Click += ShowRenamingOptions_DeletePersonPrepare_Click;
            // The delete item carries the clicked thumbnail, the same one cached above.
            mif.Tag = t;
            mf.Items.Add(mif);

            mf.ShowAt(this, k.GetCurrentPoint(this).Position);
        }

        /// <summary>
        /// Thumbnails whose DBObject is not a Person come out as null entries in this list.
        /// </summary>
        void ShowRenamingOptions_MergeIntoPerson_Click(object e, RoutedEventArgs k)
        {
            // The selection still includes the target cache_about_selection_thumb, and it is sent that way with the merge
            // request.
            List<Person> persons = ViewModel.Selection.Select(x => x.DBObject as Person).ToList();
            OnPersonsMergeRequested(null, new Tuple<Person, List<Person>>(cache_about_selection_thumb.DBObject as Person, persons));
            // Example: with A, B and C selected and A clicked, the request gets (A, [A, B, C]),
            // and then only B and C are removed from the view. The selection becomes [A], followed
            // by a redraw and a person refresh.
            persons.Remove(cache_about_selection_thumb.DBObject as Person);
            RemoveThumbnails(persons.Cast<IThumbObject>().ToList());
            ViewModel.Selection.SetContent([cache_about_selection_thumb]);
            this.Refresh();
            RefreshPersons(false);
        }

        /// <summary>
        /// Sets the cover only when an event replacer object exists; that object is passed as the
        /// Face. The thumbnail's visuals are updated, DropEventReplacer is called, and the view is
        /// redrawn.
        /// </summary>
        void ShowRenamingOptions_AssignAsCover_Click(object? sender, RoutedEventArgs e)
        {
            if (ViewModel.EventReplacerObject != null)
            {
                DB.DBInstance.ExecCommand(new uStorage.Command.Faces_PersonSetCover(cache_about_selection_thumb.DBObject as Person, ViewModel.EventReplacerObject as Face));
                SetVisualThumbProperties(cache_about_selection_thumb, cache_about_selection_thumb.DBObject);
                this.DropEventReplacer();

                this.Refresh();
            }
        }

        #endregion

    }
}
