// The designer half of SmartAlbumForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SmartAlbumForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        nameLabel = new global::System.Windows.Forms.Label();
        nameTextBox = new global::System.Windows.Forms.TextBox();
        matchComboBox = new global::System.Windows.Forms.ComboBox();
        matchLabel = new global::System.Windows.Forms.Label();
        conditionsPanel = new global::System.Windows.Forms.Panel();
        conditionsLabel = new global::System.Windows.Forms.Label();
        SuspendLayout();
        nameLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(nameLabel);
        nameTextBox.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(nameTextBox);
        matchComboBox.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(matchComboBox);
        matchLabel.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(matchLabel);
        conditionsPanel.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(conditionsPanel);
        conditionsLabel.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(conditionsLabel);
        ClientSize = new global::System.Drawing.Size(400, 204);
        ResumeLayout(false);
        PerformLayout();
    }
}
