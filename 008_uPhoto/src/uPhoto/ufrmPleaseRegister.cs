using System.Windows.Forms;
using Calretec;

/// <summary>
/// Shows the register prompt (the free version's limits) with the given text and link text.
/// </summary>
internal static class ufrmPleaseRegister
{
	public static DialogResult Execute(string text, string link)
	{
		using (frmPleaseRegister form = new frmPleaseRegister())
		{
			form.Init(text, link);
			return form.ShowDialog();
		}
	}
}
