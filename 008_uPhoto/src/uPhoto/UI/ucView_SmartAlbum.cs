/*
 * Edits one smart album: its name, whether all or any conditions must match, and a stacked list of
 * condition editor controls. CreateNewSmartAlbum must run first, because it fills the working
 * condition list and the map from each condition to its editor, which every other method reads.
 * Add and remove events from the editors change both collections together, then refresh the labels
 * and the remove buttons. Save writes the name, match mode and conditions back through database
 * commands.
 */
#nullable disable
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto.Controls;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

#nullable disable
namespace uPhoto.UI;

public class ucView_SmartAlbum : UserControlTR, ITranslate
{
    private SmartAlbum smartAlbum;

    private List<SmartAlbumCondition> conditionList;

    private Dictionary<SmartAlbumCondition, ucView_SmartAlbum_Condition> conditionDic;

    private System.ComponentModel.IContainer components;

    private Label _lblName;

    private TextBox _tbName;

    private ComboBox _cboMatch;

    private Label _lblMatch;

    private Panel _pConditions;

    private Label _lblMatch2;

    internal ucView_SmartAlbum()
    {
        InitializeComponent();
        // Item order matters: index 0 is the all-match item and index 1 the any-match item, and
        // CreateNewSmartAlbum selects by that index.
        _cboMatch.Items.Clear();
        _cboMatch.Items.Add(new MatchAllItem());
        _cboMatch.Items.Add(new MatchAnyItem());
    }

    public override void Translate()
    {
        _lblName.Text = TR.ucView_SmartAlbum.Smart_Album_name;
    }

    /// <summary>
    /// Adds 115 for the header rows to each editor's height plus 12 spacing, taking every editor to
    /// be as tall as the first; three editors 30 high give 115 + 3 × 42 = 241.
    /// </summary>
    internal int GetRequiredHeight()
    {
        if (conditionList.Count <= 0)
        {
            return 115;
        }

        return 115 + conditionList.Count * (conditionDic[conditionList.FirstOrDefault()].Height + 12);
    }

    internal void ScrollToEnd()
    {
        // Leaves the name box focused with its text selected, so typing replaces the current name.
        Focus();
        _tbName.Focus();
        _tbName.SelectAll();
    }

    internal void CreateNewSmartAlbum(SmartAlbum newAlbum)
    {
        smartAlbum = newAlbum;
        _tbName.Text = smartAlbum.GetName();
        _cboMatch.SelectedIndex = ((!newAlbum.MatchAll) ? 1 : 0);
        // A new list, so adding or removing conditions here leaves the album's own collection
        // untouched until Save.
        conditionList = new List<SmartAlbumCondition>(smartAlbum.Conditions);
        conditionDic = new Dictionary<SmartAlbumCondition, ucView_SmartAlbum_Condition>();
        foreach (SmartAlbumCondition condition in conditionList)
        {
            addControlFor(condition);
        }

        updateControls();
        updateConditionControls();
        updateName();
        updateEnable();
    }

    internal void Save()
    {
        new DbPhysical_SetName(smartAlbum, _tbName.Text.Trim()).Execute();
        // Match mode is read from the selected item's type, not from its index.
        DBInstance.ExecCommand(new SmartAlbum_SetMaching(smartAlbum, _cboMatch.SelectedItem is MatchAllItem));
        // Each editor saves before the list is written, so SetConditions runs only after every
        // editor's Save call.
        foreach (SmartAlbumCondition condition in conditionList)
        {
            conditionDic[condition].Save();
        }

        DBInstance.ExecCommand(new SmartAlbum_SetConditions(smartAlbum, conditionList));
    }

    private void updateConditionControls()
    {
        for (int i = 0; i < conditionList.Count; i++)
        {
            // While one condition remains its remove button is hidden, so the editor cannot empty
            // the list.
            conditionDic[conditionList[i]].ShowRemoveButton = conditionList.Count > 1;
        }
    }

    private void updateName()
    {
    }

    private void addControlFor(SmartAlbumCondition condition)
    {
        ucView_SmartAlbum_Condition newCondition = new ucView_SmartAlbum_Condition();
        newCondition.SetCondition(condition);
        newCondition.AddCondition += c_AddCondition;
        newCondition.RemoveCondition += c_RemoveCondition;
        newCondition.Dock = DockStyle.Top;
        conditionDic.Add(condition, newCondition);
        _pConditions.SuspendLayout();
        _pConditions.Controls.Add(newCondition);
        _pConditions.ResumeLayout();
    }

    private void c_AddCondition(object? sender, System.EventArgs e)
    {
        // A new condition starts with the Any attribute, and its editor handles the rest.
        SmartAlbumCondition newCondition = new SmartAlbumCondition
        {
            attribute = SAAttribute.Any
        };
        conditionList.Add(newCondition);
        addControlFor(newCondition);
        updateControls();
        updateConditionControls();
        updateName();
        updateEnable();
    }

    private void c_RemoveCondition(object? sender, System.EventArgs e)
    {
        // The sender is the editor that raised the event, and its condition is the key into both
        // collections.
        ucView_SmartAlbum_Condition c = sender as ucView_SmartAlbum_Condition;
        conditionList.Remove(c.GetCondition());
        conditionDic.Remove(c.GetCondition());
        _pConditions.SuspendLayout();
        _pConditions.Controls.Remove(c);
        _pConditions.ResumeLayout();
        updateControls();
        updateConditionControls();
        updateName();
        updateEnable();
    }

    private void updateControls()
    {
        // With one condition the all/any choice does nothing, so the combo box and trailing label
        // are hidden and the leading label switches to single-condition wording.
        bool valuesVisible = conditionList.Count > 1;
        _cboMatch.Visible = valuesVisible;
        _lblMatch.Visible = valuesVisible;
        _lblMatch.Text = TR.ucView_SmartAlbum.of_the_following_conditions;
        _lblMatch2.Text = (valuesVisible ? TR.ucView_SmartAlbum.Match : TR.ucView_SmartAlbum.Match_the_following_condition);
    }

    private void updateEnable()
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        _lblName = new Label();
        _tbName = new TextBox();
        _cboMatch = new ComboBox();
        _lblMatch = new Label();
        _pConditions = new Panel();
        _lblMatch2 = new Label();
        SuspendLayout();
        _lblName.AutoSize = true;
        _lblName.Font = new Font(Font.FontFamily, 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        _lblName.Location = new Point(30, 15);
        _lblName.Name = nameof(_lblName);
        _lblName.Size = new Size(129, 17);
        _lblName.TabIndex = 0;
        _tbName.Font = new Font(Font.FontFamily, 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        _tbName.Location = new Point(212, 13);
        _tbName.Name = nameof(_tbName);
        _tbName.Size = new Size(185, 25);
        _tbName.TabIndex = 0;
        _cboMatch.DropDownStyle = ComboBoxStyle.DropDownList;
        _cboMatch.Font = new Font(Font.FontFamily, 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        _cboMatch.FormattingEnabled = true;
        _cboMatch.Location = new Point(87, 46);
        _cboMatch.Name = nameof(_cboMatch);
        _cboMatch.Size = new Size(77, 25);
        _cboMatch.TabIndex = 1;
        _lblMatch.AutoSize = true;
        _lblMatch.Font = new Font(Font.FontFamily, 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        _lblMatch.Location = new Point(171, 49);
        _lblMatch.Name = nameof(_lblMatch);
        _lblMatch.Size = new Size(173, 17);
        _lblMatch.TabIndex = 4;
        _pConditions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        _pConditions.AutoScroll = true;
        _pConditions.Location = new Point(10, 91);
        _pConditions.Name = nameof(_pConditions);
        _pConditions.Size = new Size(760, 117);
        _pConditions.TabIndex = 6;
        _lblMatch2.AutoSize = true;
        _lblMatch2.Font = new Font(Font.FontFamily, 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        _lblMatch2.Location = new Point(30, 49);
        _lblMatch2.Name = nameof(_lblMatch2);
        _lblMatch2.Size = new Size(193, 17);
        _lblMatch2.TabIndex = 6;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(_pConditions);
        Controls.Add(_lblMatch);
        Controls.Add(_cboMatch);
        Controls.Add(_tbName);
        Controls.Add(_lblName);
        Controls.Add(_lblMatch2);
        Name = nameof(ucView_SmartAlbum);
        Size = new Size(780, 224);
        ResumeLayout(false);
        PerformLayout();
    }

    private sealed class MatchAnyItem
    {
        public override string ToString()
        {
            return TR.General.any;
        }
    }

    private sealed class MatchAllItem
    {
        public override string ToString()
        {
            return TR.General.all;
        }
    }
}
