using System;
using System.Windows.Forms;

// The buttons of FileExportQuestionForm (its handlers are not in the tree): each closes the dialog
// with its choice; "apply to others" keeps the choice for the remaining files.
partial class FileExportQuestionForm
{
	public bool ApplyToOthers => applyToOthersCheckBox.Checked;

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		replaceButton.Click += (_, _) => Close(FileExportChoice.Replace);
		skipButton.Click += (_, _) => Close(FileExportChoice.Skip);
		keepBothButton.Click += (_, _) => Close(FileExportChoice.KeepBoth);
		cancelExportButton.Click += (_, _) => Close(FileExportChoice.Cancel);
	}

	private void Close(FileExportChoice choice)
	{
		Choice = choice;
		DialogResult = choice == FileExportChoice.Cancel ? DialogResult.Cancel : DialogResult.OK;
	}
}
