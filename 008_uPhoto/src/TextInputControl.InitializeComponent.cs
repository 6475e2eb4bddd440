// The designer half of TextInputControl (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class TextInputControl
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        txtInput = new global::System.Windows.Forms.TextBox();
        btnLeft = new global::GroupedButton();
        btnRight = new global::GroupedButton();
        SuspendLayout();
        txtInput.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(txtInput);
        btnLeft.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(btnLeft);
        btnRight.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(btnRight);
        ResumeLayout(false);
        PerformLayout();
    }
}
