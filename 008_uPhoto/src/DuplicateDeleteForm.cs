/*
 * Confirmation dialog for deleting duplicate pictures. It carries the DuplicatesItem and the
 * PictureFile list being acted on, and Translate fills the title, buttons and labels from TR
 * strings. Dispose frees the designer components before the base form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uPhoto.Controls;
using uStorage.Data;
using uStorage.ViewModel;

internal sealed partial class DuplicateDeleteForm : FormTR
{
  public Calretec.BusinessLogic.DuplicatesItem DuplicateItem;
  private string summaryText;
  public List<PictureFile> pictures;
  private IContainer components;
  private Button cancelButton;
  private Label aboutToDeleteLabel;
  private Label duplicatesAndOriginalsLabel;
  private Label summaryLabel;
  private Label olderFilesLabel;
  private Button deleteButton;

  public DuplicateDeleteForm() => this.InitializeComponent();

  /// <summary>
  /// The title and the delete button share one string, and summaryLabel is left untouched here.
  /// </summary>
  public override void Translate()
  {
    this.Text = TR.Duplicates.Delete_duplicates;
    ((Control) this.cancelButton).Text = TR.Buttons.Cancel;
    ((Control) this.deleteButton).Text = TR.Duplicates.Delete_duplicates;
    ((Control) this.aboutToDeleteLabel).Text = TR.Duplicates.You_are_about_to_delete;
    ((Control) this.duplicatesAndOriginalsLabel).Text = TR.Duplicates.Duplicates_and_originals;
    ((Control) this.olderFilesLabel).Text = TR.Duplicates.Older_files_will_be;
  }

  protected override void Dispose(bool disposing)
  {
    // components is null when the designer created none, and this check skips the call in that
    // case.
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }
}
