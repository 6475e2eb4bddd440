/*
 * Context-menu entry holding both WinForms and XAML items, enabled and visible by default.
 */
namespace Calretec.Models;

public class ContextMenuDesc
{
	public string Name;
	public System.Windows.Forms.ToolStripItem MenuItem;
	public Microsoft.UI.Xaml.Controls.MenuFlyoutItem XamlMenuItem;
	public bool Enabled = true;
	public bool Visible = true;
}
