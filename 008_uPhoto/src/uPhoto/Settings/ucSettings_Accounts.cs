using System;
using System.Linq;
using System.Windows.Forms;
using Calretec.Models;
using Calretec.UI.Settings;
using uCoreServices;
using uStorage;
using uStorage.Data;

namespace uPhoto.Settings
{
	/// <summary>
	/// The Accounts page of the settings dialog: one tab per connected web service, each showing the
	/// library's account of that service (the first one stored) through the service's own account
	/// control. No Flickr account control is in the tree, so the page has no Flickr tab and
	/// ShowFlickr leaves the page as it is.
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

		/// <summary>Raised when an account control asks for the dialog to come to the front.</summary>
		public event EventHandler OnActivate;

		internal ucSettings_Accounts()
		{
			googleControl = new ucAccount_Google { Dock = DockStyle.Fill };
			googleControl.OnActivate += (sender, e) => OnActivate?.Invoke(this, e);
			gmailControl = new ucAccount_Gmail { Dock = DockStyle.Fill };
			smugmugControl = new ucAccount_Smugmug { Dock = DockStyle.Fill };
			gmailControl.OnActivate += (sender, e) => OnActivate?.Invoke(this, e);

			pageGoogle = new TabPage("Google Photos");
			pageGoogle.Controls.Add(googleControl);
			pageGmail = new TabPage("Gmail");
			pageGmail.Controls.Add(gmailControl);
			pageSmugMug = new TabPage("SmugMug");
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
			using (new DBSessionRead())
			{
				accounts = DB.DBInstance.Executor.WebAccounts_Get().ToArray();
			}
			WebAccount google = accounts.FirstOrDefault(a => a is WebAccountGoogle);
			googleControl.Init(google);
			gmailControl.Init(google);
			smugmugControl.Init(accounts.FirstOrDefault(a => a is WebAccountSmugmug));
		}

		/// <summary>Stops a Google or Gmail sign-in that is still waiting for the browser's reply.</summary>
		public override void Finit()
		{
			googleControl.Finit();
			gmailControl.Finit();
		}

		internal void ShowFlickr()
		{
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
