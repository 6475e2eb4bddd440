using System.Windows.Forms;

namespace uPhoto.Controls.Keywords
{
	partial class ucKeywords
	{
		/// <summary>
		/// Joins the WPF keyword box, created in OnLoad, to the text handlers: every change of the
		/// typed text filters the suggestions, and each key goes to TextBoxKeywords_KeyPress as a
		/// WinForms key, so Return adds the typed keywords.
		/// </summary>
		private void HookKeywordBox()
		{
			_kb.txtKeyword.TextChanged += (sender, e) => TextBoxKeywords_TextChanged(sender, e);
			_kb.txtKeyword.KeyDown += (sender, e) =>
			{
				KeyEventArgs args = new KeyEventArgs((global::System.Windows.Forms.Keys)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key));
				TextBoxKeywords_KeyPress(sender, args);
				e.Handled = args.Handled;
			};
		}
	}
}
