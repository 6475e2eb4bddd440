/*
 * Connects a SmugMug account to the settings page through OAuth 1 with a verifier code that the
 * user pastes in, and shows or removes the stored account. Authenticate gets a request token,
 * opens the authorization page in the shell and enables the verifier box. Complete trades that
 * request token plus the verifier for an access token, reads the signed-in user's profile and
 * stores a new SmugMug web account. The requestToken field links the two clicks, so Complete only
 * works after a successful Authenticate. Init loads the stored account and UpdateView switches
 * panels; Remove deletes the account after the user confirms.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Calretec.Platform;
using Smugger;
using TinyOAuth1;
using uPhoto.Controls;
namespace Calretec.UI.Settings;

public class ucAccount_Smugmug : UserControlTR, IAccountControl
{
	private Label lblStatus;

	private Button btnAuthenticate;

	private Panel pnlConnected;

	private Panel pnlNotConnected;

	private Label lblInstructions;

	private Button btnComplete;

	private TextBox txtVerifier;

	private Label lblConnectedAs;

	private Button btnRemove;

	/// <summary>
	/// The stored account on display; null means not connected. Init sets it and Remove clears it.
	/// </summary>
	private uStorage.Data.WebAccountSmugmug account;

	private TinyOAuthConfig oauthConfig;

	private TinyOAuth oauth;

	/// <summary>
	/// Written by btnAuthenticate_Click and read by btnComplete_Click. The Complete button stays
	/// disabled until this is set.
	/// </summary>
	private RequestTokenInfo requestToken;

	private System.ComponentModel.IContainer components;

	public ucAccount_Smugmug()
	{
		InitializeComponent();
		// A single TinyOAuth instance, built from the endpoints and consumer credentials, serves
		// both the request-token step and the access-token step.
		oauthConfig = new TinyOAuthConfig
		{
			AccessTokenUrl = global::jx.byw(-1980291700),
			AuthorizeTokenUrl = global::jx.byw(-1980292029),
			RequestTokenUrl = global::jx.byw(-1980292081),
			ConsumerKey = uPhoto.Secrets2.SmugMugAPIKey,
			ConsumerSecret = uPhoto.Secrets2.SmugMugAPISecret
		};
		oauth = new TinyOAuth(oauthConfig);
	}

	public override void Translate()
	{
		base.Translate();
		btnAuthenticate.Text = uPhoto.TR.Buttons.Authenticate;
		btnComplete.Text = uPhoto.TR.Buttons.Complete;
		btnRemove.Text = uPhoto.TR.Buttons.Remove;
		lblInstructions.Text = uPhoto.TR.Settings.SmugMug_text;
	}

	public void Init(uStorage.Data.WebAccount data)
	{
		// Null data leaves the control in the not-connected view. An account of another subtype
		// makes the explicit cast throw InvalidCastException.
		account = (uStorage.Data.WebAccountSmugmug)data;
		UpdateView();
	}

	private void UpdateView()
	{
		// Not connected: the verifier box and Complete stay disabled until Authenticate gets a
		// request token.
		if (account == null)
		{
			lblStatus.Text = uPhoto.TR.Settings.No_connected_SmugMug_account;
			btnAuthenticate.Visible = true;
			this.pnlConnected.Visible = false;
			pnlNotConnected.Visible = true;
			txtVerifier.Enabled = false;
			btnComplete.Enabled = false;
			return;
		}
		lblStatus.Text = uPhoto.TR.Settings.SmugMug_account_is_connected;
		lblConnectedAs.Text = string.Format(uPhoto.TR.Settings.You_are_connected_as_0_1, account.FullName, account.Username);
		this.pnlConnected.Visible = true;
		pnlNotConnected.Visible = false;
	}

	private async void btnComplete_Click(object sender, EventArgs e)
	{
		// An empty verifier is rejected before any network call, but text made only of whitespace
		// passes this check.
		if (string.IsNullOrEmpty(txtVerifier.Text))
		{
			MessageBox.Show(this, uPhoto.TR.Settings.You_must_paste_the_verifier_code, uPhoto.TR.Settings.SmugMug_account, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		try
		{
			// Sends the request token pair with the pasted verifier to get the long-lived access
			// token pair.
			AccessTokenInfo accessTokenInfo = await oauth.GetAccessTokenAsync(requestToken.RequestToken, requestToken.RequestTokenSecret, txtVerifier.Text);
			Smugger.OAuthCredentials oAuthCredentials = new Smugger.OAuthCredentials(uPhoto.Secrets2.SmugMugAPIKey, uPhoto.Secrets2.SmugMugAPISecret, accessTokenInfo.AccessToken, accessTokenInfo.AccessTokenSecret);
			User user = await new SmugMugClient(oAuthCredentials).GetAuthenticatedUserAsync();
			// FullName joins the first and last name with a fixed separator string.
			uStorage.Data.WebAccountSmugmug webAccountSmugmug = new uStorage.Data.WebAccountSmugmug
			{
				FullName = user.FirstName + global::jx.byw(-1980270654) + user.LastName,
				Token = oAuthCredentials.AccessToken,
				TokenSecret = oAuthCredentials.AccessTokenSecret,
				Username = user.NickName
			};
			// Only one SmugMug account is kept. The first stored one of that type is removed
			// before the new one is added; if several exist, only the first is removed.
			uStorage.Data.WebAccountSmugmug webAccountSmugmug2 = uStorage.DB.DBInstance.Executor.WebAccounts_Get().Where((uStorage.Data.WebAccount a) => a is uStorage.Data.WebAccountSmugmug).FirstOrDefault() as uStorage.Data.WebAccountSmugmug;
			if (webAccountSmugmug2 == null)
			{
				uStorage.DB.DBInstance.Executor.WebAccounts_Add(webAccountSmugmug);
			}
			else
			{
				uStorage.DB.DBInstance.Executor.WebAccounts_Remove(webAccountSmugmug2);
				uStorage.DB.DBInstance.Executor.WebAccounts_Add(webAccountSmugmug);
			}
			// Clearing and disabling the input means the same request token cannot be exchanged
			// again until Authenticate runs.
			txtVerifier.Text = string.Empty;
			txtVerifier.Enabled = false;
			btnComplete.Enabled = false;
			lblInstructions.Text = string.Format(uPhoto.TR.Settings.Successfully_connected_as_0_1, webAccountSmugmug.FullName, webAccountSmugmug.Username);
			lblStatus.Text = uPhoto.TR.Settings.SmugMug_account_is_connected;
		}
		catch (Exception ex)
		{
			// Failures in the token exchange, the profile lookup or the database writes all end
			// here, with the exception text added after the translated prefix.
			MessageBox.Show(this, uPhoto.TR.Settings.Failed_to_get_access_token_Error_message + ex.Message, uPhoto.TR.Settings.SmugMug_account, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}

	private async void btnAuthenticate_Click(object sender, EventArgs e)
	{
		// An exception here is shown to the user rather than escaping the async void handler.
		try
		{
			requestToken = await oauth.GetRequestTokenAsync();
			// A fixed suffix is added to the authorization URL, and the result opens in the
			// system's default handler.
			Process.StartShell(oauth.GetAuthorizationUrl(requestToken.RequestToken) + global::jx.byw(-1980291606), null);
			txtVerifier.Enabled = true;
			btnComplete.Enabled = true;
		}
		catch (Exception ex)
		{
			MessageBox.Show(this, ex.Message, uPhoto.TR.Settings.SmugMug_account, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}

	private void btnRemove_Click(object sender, EventArgs e)
	{
		// Only an explicit No cancels; with Yes/No buttons, Yes goes on to the removal.
		if (MessageBox.Show(this, uPhoto.TR.Settings.Do_you_want_to_remove_connected_SmugMug, uPhoto.TR.Settings.SmugMug_account, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
		{
			return;
		}
		uStorage.DB.DBInstance.Executor.WebAccounts_Remove(account);
		account = null;
		// With account now null, UpdateView shows the not-connected panel again.
		UpdateView();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Both panels share the same location and size, so only the one that UpdateView makes visible
	/// appears.
	/// </summary>
	private void InitializeComponent()
	{
		this.lblStatus = new global::System.Windows.Forms.Label();
		this.btnAuthenticate = new global::System.Windows.Forms.Button();
		this.pnlConnected = new global::System.Windows.Forms.Panel();
		this.btnRemove = new global::System.Windows.Forms.Button();
		this.lblConnectedAs = new global::System.Windows.Forms.Label();
		this.pnlNotConnected = new global::System.Windows.Forms.Panel();
		this.txtVerifier = new global::System.Windows.Forms.TextBox();
		this.btnComplete = new global::System.Windows.Forms.Button();
		this.lblInstructions = new global::System.Windows.Forms.Label();
		this.pnlConnected.SuspendLayout();
		this.pnlNotConnected.SuspendLayout();
		this.SuspendLayout();
		this.lblStatus.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
		this.lblStatus.Font = new global::System.Drawing.Font(global::jx.byw(-1980278877), 9.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 204);
		this.lblStatus.Location = new global::System.Drawing.Point(3, 0);
		this.lblStatus.Name = global::jx.byw(-1980279582);
		this.lblStatus.Size = new global::System.Drawing.Size(374, 26);
		this.lblStatus.TabIndex = 0;
		this.lblStatus.Text = global::jx.byw(-1980279022);
		this.lblStatus.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		this.btnAuthenticate.Font = new global::System.Drawing.Font(global::jx.byw(-1980278877), 9.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 204);
		this.btnAuthenticate.Location = new global::System.Drawing.Point(209, 99);
		this.btnAuthenticate.Name = global::jx.byw(-1980292748);
		this.btnAuthenticate.Size = new global::System.Drawing.Size(146, 36);
		this.btnAuthenticate.TabIndex = 1;
		this.btnAuthenticate.Text = global::jx.byw(-1980292834);
		this.btnAuthenticate.UseVisualStyleBackColor = true;
		this.btnAuthenticate.Click += new global::System.EventHandler(btnAuthenticate_Click);
		this.pnlConnected.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
		this.pnlConnected.Controls.Add(this.btnRemove);
		this.pnlConnected.Controls.Add(this.lblConnectedAs);
		this.pnlConnected.Location = new global::System.Drawing.Point(4, 37);
		this.pnlConnected.Name = global::jx.byw(-1980292829);
		this.pnlConnected.Size = new global::System.Drawing.Size(371, 180);
		this.pnlConnected.TabIndex = 2;
		this.btnRemove.Font = new global::System.Drawing.Font(global::jx.byw(-1980278630), 9.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 204);
		this.btnRemove.Location = new global::System.Drawing.Point(89, 121);
		this.btnRemove.Name = global::jx.byw(-1980292803);
		this.btnRemove.Size = new global::System.Drawing.Size(191, 41);
		this.btnRemove.TabIndex = 2;
		this.btnRemove.Text = global::jx.byw(-1980292659);
		this.btnRemove.UseVisualStyleBackColor = true;
		this.btnRemove.Click += new global::System.EventHandler(btnRemove_Click);
		this.lblConnectedAs.Font = new global::System.Drawing.Font(global::jx.byw(-1980278630), 9.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 204);
		this.lblConnectedAs.Location = new global::System.Drawing.Point(5, 43);
		this.lblConnectedAs.Name = global::jx.byw(-1980292656);
		this.lblConnectedAs.Size = new global::System.Drawing.Size(363, 63);
		this.lblConnectedAs.TabIndex = 0;
		this.lblConnectedAs.Text = global::jx.byw(-1980279022);
		this.lblConnectedAs.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		this.pnlNotConnected.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
		this.pnlNotConnected.Controls.Add(this.txtVerifier);
		this.pnlNotConnected.Controls.Add(this.btnComplete);
		this.pnlNotConnected.Controls.Add(this.lblInstructions);
		this.pnlNotConnected.Controls.Add(this.btnAuthenticate);
		this.pnlNotConnected.Location = new global::System.Drawing.Point(4, 37);
		this.pnlNotConnected.Name = global::jx.byw(-1980292636);
		this.pnlNotConnected.Size = new global::System.Drawing.Size(371, 180);
		this.pnlNotConnected.TabIndex = 3;
		this.txtVerifier.Font = new global::System.Drawing.Font(global::jx.byw(-1980278630), 9.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 204);
		this.txtVerifier.Location = new global::System.Drawing.Point(8, 145);
		this.txtVerifier.Name = global::jx.byw(-1980292619);
		this.txtVerifier.Size = new global::System.Drawing.Size(195, 25);
		this.txtVerifier.TabIndex = 6;
		this.btnComplete.Font = new global::System.Drawing.Font(global::jx.byw(-1980278877), 9.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 204);
		this.btnComplete.Location = new global::System.Drawing.Point(209, 141);
		this.btnComplete.Name = global::jx.byw(-1980292730);
		this.btnComplete.Size = new global::System.Drawing.Size(146, 36);
		this.btnComplete.TabIndex = 5;
		this.btnComplete.Text = global::jx.byw(-1980292714);
		this.btnComplete.UseVisualStyleBackColor = true;
		this.btnComplete.Click += new global::System.EventHandler(btnComplete_Click);
		this.lblInstructions.Font = new global::System.Drawing.Font(global::jx.byw(-1980278630), 9.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 204);
		this.lblInstructions.Location = new global::System.Drawing.Point(5, 1);
		this.lblInstructions.Name = global::jx.byw(-1980292697);
		this.lblInstructions.Size = new global::System.Drawing.Size(363, 95);
		this.lblInstructions.TabIndex = 4;
		this.lblInstructions.Text = global::jx.byw(-1980292687);
		this.lblInstructions.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = global::System.Drawing.Color.FromArgb(236, 236, 236);
		base.Controls.Add(this.lblStatus);
		base.Controls.Add(this.pnlNotConnected);
		base.Controls.Add(this.pnlConnected);
		base.Name = global::jx.byw(-1980292866);
		base.Size = new global::System.Drawing.Size(380, 220);
		this.pnlConnected.ResumeLayout(false);
		this.pnlNotConnected.ResumeLayout(false);
		this.pnlNotConnected.PerformLayout();
		this.ResumeLayout(false);
	}
}
