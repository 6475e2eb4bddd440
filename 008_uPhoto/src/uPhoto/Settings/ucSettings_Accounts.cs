using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calretec.Models;
using Calretec.UI.Settings;
using Calretec.WinUI.SettingsUI;
using uCoreServices;
using uStorage;
using uStorage.Data;

namespace uPhoto.Settings
{
	/// <summary>
	/// The Accounts page of the settings dialog: one tab per connected web service, each showing the
	/// library's account of that service through the service's own account control. Flickr has no
	/// account control in the tree: its tab shows the Flickr connector that the settings window
	/// hands on (SetFlickr).
	/// </summary>
	public class ucSettings_Accounts : ucSettings_Base
	{
		private TabControl tabs;
		private TabPage pageGoogle;
		private TabPage pageGmail;
		private TabPage pageSmugMug;
		private ucAccount_Google googleControl;
		private ucAccount_Gmail gmailControl;
		private ucAccount_Smugmug smugmugControl;
		private TabPage pageFlickr;
		private Action showFlickrStatus;

		/// <summary>Raised when an account control asks for the dialog to come to the front.</summary>
		public event EventHandler OnActivate;

		internal ucSettings_Accounts()
		{
			googleControl = new ucAccount_Google { Dock = DockStyle.Fill };
			googleControl.OnActivate += (sender, e) => OnActivate?.Invoke(this, e);
			gmailControl = new ucAccount_Gmail { Dock = DockStyle.Fill };
			smugmugControl = new ucAccount_Smugmug { Dock = DockStyle.Fill };
			gmailControl.OnActivate += (sender, e) => OnActivate?.Invoke(this, e);

			pageGoogle = new TabPage(TR.Tree.Google);
			pageGoogle.Controls.Add(googleControl);
			pageGmail = new TabPage(TR.Settings.Gmail_account);
			pageGmail.Controls.Add(gmailControl);
			pageSmugMug = new TabPage(TR.Tree.SmugMug);
			pageSmugMug.Controls.Add(smugmugControl);

			tabs = new TabControl { Dock = DockStyle.Fill };
			tabs.TabPages.Add(pageGoogle);
			tabs.TabPages.Add(pageGmail);
			tabs.TabPages.Add(pageSmugMug);
			Controls.Add(tabs);
			Name = nameof(ucSettings_Accounts);
		}

		/// <summary>Each control gets the library's first account of its kind, or null.</summary>
		public override void Init(ProjectSettings settings, ProjectSettings settings2, ApplicationModel model)
		{
			moSettings = settings;
			moSettings2 = settings2;
			WebAccount[] accounts;
			WebAccount gmail;
			using (new DBSessionRead())
			{
				accounts = DB.DBInstance.Executor.WebAccounts_Get().ToArray();
				gmail = DB.DBInstance.Executor.WebAccounts_GetGmail();
			}
			googleControl.Init(accounts.FirstOrDefault(a => a is WebAccountGoogle));
			gmailControl.Init(gmail);
			smugmugControl.Init(accounts.FirstOrDefault(a => a is WebAccountSmugmug));
			showFlickrStatus?.Invoke();
		}

		/// <summary>
		/// The Flickr tab, shown through its connector: the account's status, the sign-in (the
		/// browser page, then the verifier code the user copies back) and its removal.
		/// </summary>
		internal void SetFlickr(IAccountConnector connector)
		{
			var state = new Label { AutoSize = true, Location = new Point(12, 12) };
			var info = new Label { AutoSize = true, Location = new Point(12, 36) };
			var hint = new Label { Location = new Point(12, 60), Size = new Size(420, 60) };
			var authenticate = new Button { Text = TR.Buttons.Authenticate, AutoSize = true, Location = new Point(12, 126) };
			var verifier = new TextBox { Location = new Point(12, 162), Width = 200 };
			var complete = new Button { Text = TR.Buttons.Complete, AutoSize = true, Location = new Point(220, 160) };
			var remove = new Button { Text = TR.Buttons.Remove, AutoSize = true, Location = new Point(12, 126) };
			showFlickrStatus = () =>
			{
				AccountStatus status = connector.GetStatus();
				state.Text = status.State;
				info.Text = status.Info;
				hint.Text = status.Hint;
				remove.Visible = status.Connected;
				authenticate.Visible = !status.Connected;
				verifier.Visible = complete.Visible = !status.Connected && connector.UsesVerifierCode;
			};
			authenticate.Click += async (sender, e) =>
			{
				try
				{
					await connector.StartAuthenticationAsync();
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, TR.Settings.Failed_to_get_access_token_Error_message + ex.Message, connector.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			};
			complete.Click += async (sender, e) =>
			{
				if (string.IsNullOrEmpty(verifier.Text))
				{
					MessageBox.Show(this, TR.Settings.You_must_paste_the_verifier_code, connector.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				string error = await connector.CompleteAsync(verifier.Text);
				if (error != null)
					MessageBox.Show(this, error, connector.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				verifier.Text = string.Empty;
				showFlickrStatus();
			};
			remove.Click += (sender, e) =>
			{
				if (MessageBox.Show(this, connector.RemoveConfirmation, connector.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					connector.Remove();
					showFlickrStatus();
				}
			};
			connector.Changed += (sender, e) => showFlickrStatus();
			connector.Activate += (sender, e) => OnActivate?.Invoke(this, e);
			pageFlickr = new TabPage(connector.Title);
			pageFlickr.Controls.AddRange(new Control[] { state, info, hint, authenticate, verifier, complete, remove });
			tabs.TabPages.Insert(0, pageFlickr);
		}

		/// <summary>Stops a Google or Gmail sign-in that is still waiting for the browser's reply.</summary>
		public override void Finit()
		{
			googleControl.Finit();
			gmailControl.Finit();
		}

		internal void ShowFlickr()
		{
			if (pageFlickr != null)
				tabs.SelectedTab = pageFlickr;
		}

		internal void ShowGoogle()
		{
			tabs.SelectedTab = pageGoogle;
		}

		internal void ShowGmail()
		{
			tabs.SelectedTab = pageGmail;
		}

		internal void ShowSmugMug()
		{
			tabs.SelectedTab = pageSmugMug;
		}
	}
}
