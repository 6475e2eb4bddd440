/*
 * Defines a translatable dialog for cleaning the trash can, with Cancel, Ok and Delete files
 * buttons. Translate fills in their captions after the constructor has created the controls.
 */
using WinRT;
using System.ComponentModel;


using System.Windows.Forms;


using uPhoto;
using uStorage;
using uStorage.Data;
using Calretec.BusinessLogic;
using Calretec.UI;
using uCoreServices.Interfaces;

internal sealed partial class TrashDialog : FormTR {
  private IContainer components;
  private Button btnCancel;
  private Label Label1;
  private Button btnOk;
  private Button cbDelete;

  public TrashDialog() {
    InitializeComponent();
  }

  public override void Translate() {
		this.Text = uPhoto.TR.frmTrash.Clean_Trash_Can;
		btnCancel.Text = TR.Buttons.Cancel;
		btnOk.Text = TR.Buttons.Ok;
    cbDelete .Text = TR.frmTrash.Delete_files;
	}

  /// <summary>
  /// Releases the designer container only on explicit disposal, then defers to the base form.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }
}
