/*
 * Shows the editing applications of a ChangeApplicationsListModel as one row each, with a remove
 * button per row, an add button and a checkbox for hiding default programs. Each Render call
 * rebuilds every row from the model it is given. Finit copies the checkbox into the model and then
 * lets the model finish.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calretec.Models;
using uCoreServices;
using uPhoto.Controls;
using uStorage;
using static Calretec.Platform.Win.FileAssociations;

namespace uPhoto.Settings
{
    /// <summary>
    /// The settings page listing the applications offered for editing photos. The page only shows
    /// the list and raises OnAdd and OnRemove; ChangeApplicationsListController changes the model
    /// and renders it again. Finit writes the list back through the model.
    /// </summary>
    public class ucSettings_Apps : ucSettings_Base
    {
        /// <summary>Raised by the add button.</summary>
        public event EventHandler OnAdd;

        /// <summary>Raised by a row's remove button; the button's Tag holds the row's descriptor.</summary>
        public event EventHandler OnRemove;

        /// <summary>
        /// Keeps the model from the last Render so that Finit can write to it. It is null until
        /// Render has run.
        /// </summary>
        private ChangeApplicationsListModel model;

        private Label titleLabel;

        private FlowLayoutPanel listPanel;

        private Button addButton;

        private CheckBox hideDefaultsCheckBox;

        public ucSettings_Apps()
        {
            InitializeComponent();
        }

        public override void Translate()
        {
            titleLabel.Text = TR.General.Applications;
            addButton.Text = TR.Buttons.Add___;
            hideDefaultsCheckBox.Text = TR.General.Hide_default_Windows_programs;
        }

        /// <summary>
        /// Shows the model's applications, one row each, and its hide-defaults choice.
        /// </summary>
        public void Render(ChangeApplicationsListModel model)
        {
            this.model = model;
            listPanel.SuspendLayout();
            listPanel.Controls.Clear();
            foreach (AssociationDescriptor application in model.Applications)
            {
                // Each row takes its width from the panel's width at render time. A later resize
                // of the page leaves existing rows at their old width until the next Render.
                Panel row = new Panel { Width = listPanel.ClientSize.Width - 8, Height = FontManager.ScaleInteger(28) };
                Label nameLabel = new Label { Text = application.AppName, AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
                // The descriptor goes in Tag and the button is passed on as sender. An OnRemove
                // handler therefore reads the row's application from the sender's Tag.
                Button removeButton = new Button { Text = TR.General.Remove, Tag = application, Dock = DockStyle.Right, Width = FontManager.ScaleInteger(90) };
                removeButton.Click += (sender, e) => OnRemove?.Invoke(sender, e);
                row.Controls.Add(nameLabel);
                row.Controls.Add(removeButton);
                listPanel.Controls.Add(row);
            }
            listPanel.ResumeLayout();
            hideDefaultsCheckBox.Checked = model.HideDefaults;
        }

        public override void Finit()
        {
            // If Render never ran there is no model, and Finit writes nothing.
            if (model == null)
            {
                return;
            }
            // The checkbox is copied before model.Finit so that the model finishes with the user's
            // current choice.
            model.HideDefaults = hideDefaultsCheckBox.Checked;
            model.Finit();
        }

        private void InitializeComponent()
        {
            titleLabel = new Label();
            listPanel = new FlowLayoutPanel();
            addButton = new Button();
            hideDefaultsCheckBox = new CheckBox();
            SuspendLayout();
            titleLabel.AutoSize = true;
            titleLabel.Location = new Point(12, 12);
            listPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listPanel.AutoScroll = true;
            listPanel.FlowDirection = FlowDirection.TopDown;
            listPanel.WrapContents = false;
            listPanel.Location = new Point(12, 40);
            listPanel.Size = new Size(456, 260);
            addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            addButton.AutoSize = true;
            addButton.Location = new Point(12, 310);
            addButton.Click += (sender, e) => OnAdd?.Invoke(sender, e);
            hideDefaultsCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            hideDefaultsCheckBox.AutoSize = true;
            hideDefaultsCheckBox.Location = new Point(12, 345);
            Controls.Add(titleLabel);
            Controls.Add(listPanel);
            Controls.Add(addButton);
            Controls.Add(hideDefaultsCheckBox);
            Size = new Size(480, 380);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
