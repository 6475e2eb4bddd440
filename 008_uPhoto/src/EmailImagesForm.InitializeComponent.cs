// The designer half of EmailImagesForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class EmailImagesForm
{
    /// <summary>
    /// Stacks the 22 controls 30 pixels apart from y 12; the last sits at 642, plus 42, giving
    /// height 684.
    /// </summary>
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        headerLabel = new global::System.Windows.Forms.Label();
        cancelButton = new global::System.Windows.Forms.Button();
        subjectLabel = new global::System.Windows.Forms.Label();
        subjectTextBox = new global::System.Windows.Forms.TextBox();
        windowsMailButton = new global::System.Windows.Forms.Button();
        outlookButton = new global::System.Windows.Forms.Button();
        defaultMailButton = new global::System.Windows.Forms.Button();
        toTextBox = new global::System.Windows.Forms.TextBox();
        toLabel = new global::System.Windows.Forms.Label();
        imageSizeLabel = new global::System.Windows.Forms.Label();
        imageSizeComboBox = new global::System.Windows.Forms.ComboBox();
        buttonsPanel = new global::System.Windows.Forms.Panel();
        sendButton = new global::System.Windows.Forms.Button();
        messageTextLabel = new global::System.Windows.Forms.Label();
        addMessageLinkLabel = new global::System.Windows.Forms.LinkLabel();
        messageTextBox = new global::System.Windows.Forms.TextBox();
        hideMessageLinkLabel = new global::System.Windows.Forms.LinkLabel();
        headerPanel = new global::System.Windows.Forms.Panel();
        infoLabel = new global::System.Windows.Forms.Label();
        countLabel = new global::System.Windows.Forms.Label();
        messagePanel = new global::System.Windows.Forms.Panel();
        convertRawCheckBox = new global::System.Windows.Forms.CheckBox();
        SuspendLayout();
        headerLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(headerLabel);
        cancelButton.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(cancelButton);
        subjectLabel.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(subjectLabel);
        subjectTextBox.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(subjectTextBox);
        windowsMailButton.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(windowsMailButton);
        outlookButton.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(outlookButton);
        defaultMailButton.Location = new global::System.Drawing.Point(12, 192);
        Controls.Add(defaultMailButton);
        toTextBox.Location = new global::System.Drawing.Point(12, 222);
        Controls.Add(toTextBox);
        toLabel.Location = new global::System.Drawing.Point(12, 252);
        Controls.Add(toLabel);
        imageSizeLabel.Location = new global::System.Drawing.Point(12, 282);
        Controls.Add(imageSizeLabel);
        imageSizeComboBox.Location = new global::System.Drawing.Point(12, 312);
        Controls.Add(imageSizeComboBox);
        buttonsPanel.Location = new global::System.Drawing.Point(12, 342);
        Controls.Add(buttonsPanel);
        sendButton.Location = new global::System.Drawing.Point(12, 372);
        Controls.Add(sendButton);
        messageTextLabel.Location = new global::System.Drawing.Point(12, 402);
        Controls.Add(messageTextLabel);
        addMessageLinkLabel.Location = new global::System.Drawing.Point(12, 432);
        Controls.Add(addMessageLinkLabel);
        messageTextBox.Location = new global::System.Drawing.Point(12, 462);
        Controls.Add(messageTextBox);
        hideMessageLinkLabel.Location = new global::System.Drawing.Point(12, 492);
        Controls.Add(hideMessageLinkLabel);
        headerPanel.Location = new global::System.Drawing.Point(12, 522);
        Controls.Add(headerPanel);
        infoLabel.Location = new global::System.Drawing.Point(12, 552);
        Controls.Add(infoLabel);
        countLabel.Location = new global::System.Drawing.Point(12, 582);
        Controls.Add(countLabel);
        messagePanel.Location = new global::System.Drawing.Point(12, 612);
        Controls.Add(messagePanel);
        convertRawCheckBox.Location = new global::System.Drawing.Point(12, 642);
        Controls.Add(convertRawCheckBox);
        cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = cancelButton;
        ClientSize = new global::System.Drawing.Size(400, 684);
        ResumeLayout(false);
        PerformLayout();
    }
}
