/*
 * Editor for one smart-album rule. The constructor fills the value list with the date-in-the-last
 * choices and loads the attribute list. It then shows the list's first entry in the attribute
 * combo and builds the attribute context menu from the same list. Translate sets the connecting
 * label's text, and Dispose frees the designer container.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uPhoto.Controls;
using uCoreServices;
using uStorage;
using uStorage.Data;
using static uStorage.DB;
using uStorage.SmartAlbums;

internal sealed partial class SmartAlbumRuleEditor : FormTR, ITranslate
{
	private SmartAlbumCondition condition;
	private List<OperationItem> operationItems;
	private List<AttributeItem> attributes;
	private ValueStyle valueStyle;
	#region EventHandlers

	private EventHandler ClickAddButton, ClickRemoveButton;
	
	#endregion EventHandlers
	#region Controls

	private System.ComponentModel.IContainer components = null;

	private ComboBox cmbOperator;
	private ComboBox cmbAttributesText;
	private Button btnRemove;
	private Button btnAdd;
	private Label label1;
	private NumericUpDown numericUpDown1;
	private ComboBox cmbValueList;
	private ContextMenuStrip menuStrip_Attributes;
	private ToolStripMenuItem tsmiFiles;
	private ToolStripMenuItem tsmiTags;
	private ToolStripMenuItem tsmiXMP;
	private ToolStripMenuItem tsmiIPTC;
	private ToolStripMenuItem tsmiExif;
	private ToolStripMenuItem tsmiRawImages;
	private ToolStripSeparator toolStripSeparator1;
	private TextBox txtUsrText;
	private ComboBox comboBox1;
	private DateTimePicker dtpDate2;
	private DateTimePicker dtpDate1;
	private DistanceSettingsPanel localizerTooltip1;
	
	#endregion Controls
	
	internal SmartAlbumRuleEditor()
	{
		InitializeComponent();
		this.cmbValueList.Items.AddRange(SmartAlbumProvider.SmartAlbum_GetDateIsInTheLast().ToArray());
		this.operationItems = new List<OperationItem>();
		// The attribute list is loaded once and kept in the field, so the combo and the menu share
		// the same AttributeItem objects.
		List<AttributeItem> attributes = SmartAlbumProvider.GetAttributes();
		this.attributes = attributes;

		// attributes[0] is read directly, so GetAttributes must return at least one item, or this
		// line throws.
		this.cmbAttributesText.Items.Add(this.attributes[0]);
		this.cmbAttributesText.SelectedIndex = 0;

		// Clearing first removes the designer-made menu items, so the menu shows only entries
		// built from the attribute list.
		this.menuStrip_Attributes.Items.Clear();
		foreach (AttributeItem itat in attributes)
		{
			// An attribute value of zero marks a divider and becomes a separator. Any other item
			// becomes a menu entry whose Tag holds its AttributeItem for tsmi_Attribute_Click.
			if (itat.attribute != 0)
			{
				ToolStripMenuItem mip = new ToolStripMenuItem();
				mip.Text = itat.name;
				mip.Click += new EventHandler(this.tsmi_Attribute_Click);
				mip.Tag = itat;
				this.menuStrip_Attributes.Items.Add(mip);
			}
			else
			{
				this.menuStrip_Attributes.Items.Add(new ToolStripSeparator());
			}
		}
	}

	public override void Translate()
	{
		this.label1.Text = TR.General.to;
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
