// The designer half of SafePropertyDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SafePropertyDialog
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        nameTextBox = new global::System.Windows.Forms.TextBox();
        nameLabel = new global::System.Windows.Forms.Label();
        SuspendLayout();
        nameTextBox.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(nameTextBox);
        nameLabel.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(nameLabel);
        ClientSize = new global::System.Drawing.Size(400, 120);
        ResumeLayout(false);
        PerformLayout();
    }
}
