using System.Windows.Forms;
using uPhoto;

// The question TrashDialog asks before trash entries are deleted for good: OK removes them from
// the library, "Delete files" (DialogResult.Yes) also deletes the files from disk.
internal sealed partial class TrashDialog
{
  internal DialogResult Ask(int count) {
    Label1.Text = string.Format(TR.frmTrash.Trash_Can_contains_0, count);
    cbDelete.DialogResult = DialogResult.Yes;
    return ShowDialog();
  }
}
