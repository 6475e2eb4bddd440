using System.Windows.Forms;

// ImportConfirmDialog's answer, which ImportInteraction reads:
// Button2 ("copy anyway") goes on with the import; Button1 (OK) or closing the window skips the
// photos the card shares with the library.
partial class ImportConfirmDialog
{
  protected override void OnLoad(System.EventArgs e)
  {
    Button1.DialogResult = DialogResult.OK;
    Button2.DialogResult = DialogResult.Yes;
    base.OnLoad(e);
  }

  public bool ShouldSkip() => DialogResult != DialogResult.Yes;
}
