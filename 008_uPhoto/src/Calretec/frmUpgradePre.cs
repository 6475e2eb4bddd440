/*
 * Register prompt with an overridable message and link text and three exits when shown modally:
 * the link returns OK, Close returns Cancel and the undo button returns Abort, so callers can tell
 * them apart.
 */
using System;
using System.Windows.Forms;
using GraphicProcessor;
using Calretec.UI;
using static uPhoto.TR;

namespace Calretec {
	public partial class frmUpgradePre : FormTR, ITranslate {
		string _text;
		string _link;

		public frmUpgradePre() {
			InitializeComponent();
			_link = uPhoto.TR.frmPleaseRegister.Register_Calretec;
		}

		public override void Translate() {
			Text = uPhoto.TR.frmPleaseRegister.Please_register;

			lnkLabel.Text = this._link;
			this.btnClose.Text = uPhoto.TR.Buttons.Close;
			this.btnUndo.Text = uPhoto.TR.frmPleaseRegister.Undo_changes;
			this.lblMsg.Text = !String.IsNullOrEmpty(_text) ? _text : uPhoto.TR.frmPleaseRegister.Text;
		}

		/// <summary>
		/// Translate reads these fields, so call this before it runs; an empty link keeps the
		/// constructor's default.
		/// </summary>
		public void Init(string text, string link) {
			_text = text;
			if (!String.IsNullOrEmpty(link)) {
				_link = link;
			}
		}

		private void btnClose_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
		}

		private void lnkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			this.DialogResult = DialogResult.OK;
		}

		private void btnUndo_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Abort;
		}
	}
}
