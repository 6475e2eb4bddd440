/*
 * Defines a translatable confirmation dialog for deleting duplicate photos, which marks one folder
 * as the originals and the other as the duplicates. The constructor builds the controls, and
 * Translate later fills their captions from the translation tables. Duplicates and
 * SelectedPictures are public fields that other code can read or set.
 */
using WinRT;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using uPhoto;
using uStorage;
using uStorage.Data;
using Calretec.BusinessLogic;
using Calretec.UI;

internal sealed partial class DuplicatesDialog : FormTR {
  public DuplicatesItem Duplicates;
  private IContainer components;
  private Button btnCancel;
  private Label lblAreYouSure;
  private Label Label5;
  private Label Label1;
  private Label Label3;
  private Label Label4;
  private Label Label6;
  private Label Label2;
  private Button Button2;
  private Button Button1;

  public DuplicatesDialog() {
    InitializeComponent();
  }

  /// <summary>
  /// Needs InitializeComponent to have run first, or the controls it captions would still be null.
  /// The window title and Button1 share the same Delete_duplicates text.
  /// </summary>
  public override void Translate() {
    Text = TR.Duplicates.Delete_duplicates;
		btnCancel.Text = TR.Buttons.Cancel;
    Button1.Text = TR.Duplicates.Delete_duplicates;
    Button2.Text = TR.Duplicates.Swap_folders;
    lblAreYouSure.Text = TR.Duplicates.You_are_about_to_delete;
    Label5.Text = TR.Duplicates.This_folder_is_considered_as_originals;
    Label2.Text = TR.Duplicates.This_folder_is_considered_as_duplicates;
  }

  /// <summary>
  /// Disposes the designer's component container only on explicit disposal, then lets the base form
  /// release its own resources.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private bool ExecuteOne = false;
  public List<PictureFile> SelectedPictures;
}
