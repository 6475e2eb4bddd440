/*
 * Dialog for editing a smart album, with a name, a choice between matching all or any conditions,
 * and a panel of conditions. Each condition is mapped to its own rule editor. The constructor
 * builds the designer controls and then fills the match list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class SmartAlbumForm : FormTR, ITranslate
{
    internal SmartAlbumForm()
    {
        this.InitializeComponent();
        // Whatever the designer put in the list is replaced, leaving All at index 0 and Any at
        // index 1; each option shows its TR text through ToString.
        this.matchComboBox.Items.Clear();
        this.matchComboBox.Items.Add(new SmartAlbumForm.AllOption());
        this.matchComboBox.Items.Add(new SmartAlbumForm.AnyOption());
    }

    public override void Translate()
    {
        this.nameLabel.Text = TR.ucView_SmartAlbum.Smart_Album_name;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private uStorage.Data.SmartAlbum smartAlbum;

    private List<uStorage.Data.SmartAlbumCondition> conditions;

    private Dictionary<uStorage.Data.SmartAlbumCondition, SmartAlbumRuleEditor> conditionEditors;

    private IContainer components;

    private Label nameLabel;

    private TextBox nameTextBox;

    private ComboBox matchComboBox;

    private Label matchLabel;

    private Panel conditionsPanel;

    private Label conditionsLabel;

    private sealed class AnyOption
    {
        public override string ToString()
        {
            return TR.General.any;
        }
    }

    private sealed class AllOption
    {
        public override string ToString()
        {
            return TR.General.all;
        }
    }
}
