/*
 * Shows the product name as the title, a localized license label and the executing assembly's
 * version; clicking the license label opens a new license window without blocking this form.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using GraphicProcessor;
using Calretec.UI;
using uPhoto;
using static uPhoto.TR;

namespace Calretec {
	public partial class frmAboutScreen : FormTR {
		public frmAboutScreen() {
			InitializeComponent();
		}

		public override void Translate() {
			Text = BasicConstant.ProductName;

			this.lblEULA.Text = uPhoto.TR.frmAbout.End_User_License_Agreement;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			if (!DesignMode) {
				string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				this.lblVersion.Text = version;
			}
		}

		private void lblEULA_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Each click opens another separate window; none is reused.
			new Calretec.UI.frmEULA().Show();
		}

	}
}
