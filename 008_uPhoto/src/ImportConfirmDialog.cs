/*
 * Defines a translatable dialog about photos from a memory card, with an Ok button and a Copy
 * anyway button. The constructor builds its controls, and Translate fills in their captions. The
 * title is the product name and not a translated string.
 */
using WinRT;
using System.ComponentModel;


using System.Windows.Forms;


using uPhoto;
using uStorage;
using uStorage.Data;
using Calretec.BusinessLogic;
using Calretec.UI;

internal sealed partial class ImportConfirmDialog : FormTR {
  private IContainer components;
  private Label Label1;
  private Label Label2;
  private Button Button1;
  private Button Button2;

  public ImportConfirmDialog() {
    InitializeComponent();
  }

  public override void Translate() {
    Text = BasicConstant.ProductName;
    Label1.Text = TR.Import.Some_photos_from_this_memory_card;
    Label2.Text = TR.Import.Such_photos_will_not_be;
    Button2.Text = TR.Import.Copy_anyway;
		Button1.Text = TR.Buttons.Ok;
	}

  /// <summary>
  /// Frees the designer container only when disposing explicitly, then lets the base form clean up.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private bool AlwayExectutOnce = true;
}
