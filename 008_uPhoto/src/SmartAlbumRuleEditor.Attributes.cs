using System;
using System.Windows.Forms;
using uStorage.SmartAlbums;

partial class SmartAlbumRuleEditor
{
	/// <summary>
	/// An entry of the attribute menu was picked: the combo box shows that attribute (it holds
	/// only the current one, as the constructor sets it up).
	/// </summary>
	private void tsmi_Attribute_Click(object sender, EventArgs e)
	{
		AttributeItem item = (AttributeItem)((ToolStripItem)sender).Tag;
		cmbAttributesText.Items.Clear();
		cmbAttributesText.Items.Add(item);
		cmbAttributesText.SelectedIndex = 0;
	}
}
