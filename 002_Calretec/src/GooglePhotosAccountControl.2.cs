using System.Drawing;
using System.Windows.Forms;
using uPhoto;

internal sealed partial class GooglePhotosAccountControl
{
	/// <summary>
	/// Exactly one of panelAuthenticate and panelAccount is shown: the sign-in button while no
	/// account is connected, the account name and Remove once one is.
	/// </summary>
	private void UpdateView()
	{
		if (webAccount == null)
		{
			labelTitle.Text = TR.Settings.No_connected_GooglePhotos_account;
			panelAccount.Visible = false;
			panelAuthenticate.Visible = true;
			return;
		}
		labelTitle.Text = TR.Settings.GooglePhotos_account_is_connected;
		labelAccountName.Text = string.Format(TR.Settings.You_are_connected_as_0_1, webAccount.name, webAccount.email);
		panelAuthenticate.Visible = false;
		panelAccount.Visible = true;
	}

	private void InitializeComponent()
	{
		labelTitle = new Label();
		buttonAuthenticate = new Button();
		panelAuthenticate = new Panel();
		panelAccount = new Panel();
		labelDescription = new Label();
		labelAccountName = new Label();
		buttonRemove = new Button();
		panelAuthenticate.SuspendLayout();
		panelAccount.SuspendLayout();
		SuspendLayout();
		//
		// labelTitle
		//
		labelTitle.Location = new Point(3, 0);
		labelTitle.Name = "labelTitle";
		labelTitle.Size = new Size(374, 34);
		labelTitle.TabIndex = 0;
		labelTitle.TextAlign = ContentAlignment.MiddleCenter;
		//
		// labelDescription
		//
		labelDescription.Location = new Point(5, 1);
		labelDescription.Name = "labelDescription";
		labelDescription.Size = new Size(363, 129);
		labelDescription.TabIndex = 0;
		labelDescription.TextAlign = ContentAlignment.MiddleCenter;
		//
		// buttonAuthenticate
		//
		buttonAuthenticate.Location = new Point(113, 133);
		buttonAuthenticate.Name = "buttonAuthenticate";
		buttonAuthenticate.Size = new Size(146, 36);
		buttonAuthenticate.TabIndex = 1;
		buttonAuthenticate.UseVisualStyleBackColor = true;
		//
		// panelAuthenticate
		//
		panelAuthenticate.Controls.Add(labelDescription);
		panelAuthenticate.Controls.Add(buttonAuthenticate);
		panelAuthenticate.Location = new Point(4, 37);
		panelAuthenticate.Name = "panelAuthenticate";
		panelAuthenticate.Size = new Size(371, 180);
		panelAuthenticate.TabIndex = 1;
		//
		// labelAccountName
		//
		labelAccountName.Location = new Point(5, 43);
		labelAccountName.Name = "labelAccountName";
		labelAccountName.Size = new Size(363, 63);
		labelAccountName.TabIndex = 0;
		labelAccountName.TextAlign = ContentAlignment.MiddleCenter;
		//
		// buttonRemove
		//
		buttonRemove.Location = new Point(113, 121);
		buttonRemove.Name = "buttonRemove";
		buttonRemove.Size = new Size(146, 36);
		buttonRemove.TabIndex = 1;
		buttonRemove.UseVisualStyleBackColor = true;
		//
		// panelAccount
		//
		panelAccount.Controls.Add(labelAccountName);
		panelAccount.Controls.Add(buttonRemove);
		panelAccount.Location = new Point(4, 37);
		panelAccount.Name = "panelAccount";
		panelAccount.Size = new Size(371, 180);
		panelAccount.TabIndex = 2;
		//
		// GooglePhotosAccountControl
		//
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(labelTitle);
		Controls.Add(panelAuthenticate);
		Controls.Add(panelAccount);
		Name = "GooglePhotosAccountControl";
		Size = new Size(380, 220);
		panelAuthenticate.ResumeLayout(false);
		panelAccount.ResumeLayout(false);
		ResumeLayout(false);
	}
}

/// <summary>
/// The browser sign-in of a Google Photos account that GooglePhotosAccountControl holds while it
/// runs; nothing in the program starts one yet.
/// </summary>
internal sealed class GoogleAuthFlow
{
}
