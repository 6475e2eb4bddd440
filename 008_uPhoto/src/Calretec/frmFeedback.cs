/*
 * Collects feedback text and an email address and passes them to whoever subscribes to
 * OnFeedbackRequested, since the form sends nothing itself; closing asks for confirmation while
 * unsent text remains.
 */
using System;
using System.Windows.Forms;
using GraphicProcessor;
using Calretec.UI;
using static uPhoto.TR;

namespace Calretec {
	public partial class frmFeedback : FormTR, ITranslate {
		/// <remarks>Feedback needs to be uploaded</remarks>
		/// <returns>Message to show to the user; empty when nothing is to be shown</returns>
		public delegate string FeedbackRequested(string text, string email);
		/// <summary>
		/// With several subscribers, only the last handler's return value reaches the form.
		/// </summary>
		public event FeedbackRequested OnFeedbackRequested;

		public frmFeedback() {
			InitializeComponent();
		}

		public override void Translate() {
			Text = uPhoto.TR.frmFeedback.Feedback;
			this.btnUpload.Text = uPhoto.TR.frmFeedback.Send_feedback;
			this.lblEmail.Text = uPhoto.TR.frmFeedback.Your_email;
			this.btnClose.Text = uPhoto.TR.Buttons.Close;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
		}

		private void btnClose_Click(object sender, EventArgs e) {
			// Confirmation is asked only when the feedback text is non-empty; choosing Cancel
			// keeps the form and its text open.
			if (!String.IsNullOrEmpty(this.txtFeedback.Text)
				&& MessageBox.Show(uPhoto.TR.frmFeedback.There_is_a_feedback_that_has_not, uPhoto.BasicConstant.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) {
				return;
			}
			this.Close();
		}

		private void btnUpload_Click(object sender, EventArgs e) {
			if (OnFeedbackRequested != null) {
				string ret = OnFeedbackRequested(txtFeedback.Text, txtEmail.Text);
				// An empty reply leaves the typed text and shows nothing; any other reply clears
				// the text and is shown as an information message.
				if (ret != String.Empty) {
					txtFeedback.Text = String.Empty;
					MessageBox.Show(ret, uPhoto.TR.frmFeedback.Feedback, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

	}
}
