/*
 * Shows whether a Gmail account is linked and completes an OAuth authorization-code sign-in whose
 * redirect arrives on a local HTTP listener. Init takes the stored account, and mTestButtons picks
 * which of two overlapping panels to show. The listener callback answers the browser, checks the
 * returned code and state, exchanges the code for a token, reads the user's profile and saves the
 * account. Removing clears the stored account and reruns mTestButtons. mStep and mHttpListener are
 * shared between the callback and Finit, which aborts a pending listener.
 */
using System;
using System.Windows.Forms;

namespace Calretec.UI.Settings {
    public partial class ucAccount_Gmail : uPhoto.Controls.UserControlTR, IAccountControl {
        
        /*
         * https://developers.google.com/gmail/api/guides/sending
         * https://developers.google.com/google-apps/gmail/oauth_overview
         */
        
        private uStorage.Data.WebAccountGoogle mAccount;
        /// <summary>
        /// Sign-in progress. Finit aborts the listener only while this is Authenticating, and the
        /// callback resets it to Null once a response arrives.
        /// </summary>
        private eStep mStep = eStep.Null;

        private enum eStep { Null, Authenticating, Activated }

        /// <summary>
        /// Listener waiting for the OAuth redirect. The callback compares its listener argument
        /// with this field to ignore stale listeners, and clears the field after answering.
        /// </summary>
        private System.Net.HttpListener mHttpListener;
        
		/// <summary>
		/// Raised right after the browser response is written and before the code is checked, so
		/// subscribers hear about it even when authorization then fails.
		/// </summary>
		public event EventHandler OnActivate;

        public ucAccount_Gmail() {
            InitializeComponent();
		}
        

        public override void Translate() {
            base.Translate();
            mButton_Autentication.Text = uPhoto.TR.Buttons.Authenticate;
            button_remove.Text = uPhoto.TR.Buttons.Remove;
            mLabel_Faktury.Text = uPhoto.TR.Settings.Google_text;
        }
        
        /// <summary>
        /// The cast requires a WebAccountGoogle; null passes and shows the disconnected state,
        /// while any other WebAccount type throws InvalidCastException.
        /// </summary>
        public void Init(uStorage.Data.WebAccount data) {
            mAccount = (uStorage.Data.WebAccountGoogle)data;
            mTestButtons();
        }


        public void Finit() {
            if(mHttpListener != null)
                if(mStep == eStep.Authenticating)
                    mHttpListener.Abort();

        }
        
        private void mTestButtons() {

            // An account counts as connected only with a non-empty email and a token. Both panels
            // sit at the same location and size, so their visibility alone decides which one the
            // user sees.
            if(mAccount == null || string.IsNullOrEmpty(mAccount.email) || mAccount.Token == null) {
                mMain_Title.Text = uPhoto.TR.Settings.No_connected_Gmail_account;

                this.mButton_Autentication.Visible = true;
                this.button_remove.Visible = false;
                button_paneltriger.Visible = false;
                button_paneldoBud.Visible = true;
                return;

            }

            this.mMain_Title.Text = uPhoto.TR.Settings.Gmail_account_is_connected;
            this.mLabel_Success.Text = string.Format(uPhoto.TR.Settings.You_are_connected_as_0_1, this.mAccount.name, this.mAccount.email);
            this.button_paneltriger.Visible = true;
            this.button_paneldoBud.Visible = false;
            this.mButton_Autentication.Visible = false;
            this.button_remove.Visible = true;
        }


        /// <summary>
        /// Handles the captured redirect: a is the request context and va the listener that
        /// produced it. state is compared with the returned value, while codeVerifier and
        /// redirectUri are passed on to the token exchange.
        /// </summary>
        private void mHttpListener_JeadenKontext(System.Net.HttpListenerContext a, string state, string codeVerifier, string redirectUri, System.Net.HttpListener va) {

            // A missing context, or a listener that is no longer the current one, is stopped and
            // ignored, so only the latest sign-in attempt proceeds.
            if(a == null || va != this.mHttpListener) {

                if(va.IsListening)
                    va.Stop();
                return;
            }

            mStep = eStep.Null;//zmen stav

            System.Net.HttpListenerResponse response = a.Response;
            // The browser tab asks the user to return to the application, and its script tries to
            // close the tab every two seconds.
            string user_responsetext = string.Format(@"
                <html>
                    <head>
                        <script>
                            setInterval(()=> window.close(),2000);
                        </script>
                    </head>
                    <body>
                        <h1>" + uPhoto.TR.Settings.Please_return_to_the_Calretec + @"</h1>
                    <body>
                <html>");
            string output = user_responsetext;
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(output);
            response.ContentLength64 = buffer.Length;
            System.IO.Stream userResponseStream = response.OutputStream;
            userResponseStream.Write(buffer, 0, buffer.Length);
                
            userResponseStream.Close();
            // The listener is stopped and dropped right after answering, so Finit will not abort
            // it and any later callback from it fails the identity check above.
            this.mHttpListener.Stop();
            System.Console.WriteLine("Autentizace OK");
            this.mHttpListener = null;
            
            this.OnActivate(this, null);
            // An error, a missing code or state, or a state mismatch each end the flow after
            // logging and leave the stored account unchanged.
            if(a.Request.QueryString.Get("error") != null) {
                Calretec.BusinessLogic.GDataAPI.GoogleAuth.output(string.Format("OAuth authorization error: {0}.", a.Request.QueryString.Get("error")));
                return;
            }
            if(a.Request.QueryString.Get("code") == null || a.Request.QueryString.Get("state") == null) {
                Calretec.BusinessLogic.GDataAPI.GoogleAuth.output("Malformed authorization response. " + (a.Request.QueryString?.ToString()));
                return;
            }

            var code = a.Request.QueryString.Get("code");
            var incomingState = a.Request.QueryString.Get("state");
            // The state must equal the value sent with the request; otherwise the response does
            // not belong to this attempt.
            if (incomingState != state) {
                Calretec.BusinessLogic.GDataAPI.GoogleAuth.output(string.Format("Received request with invalid state ({0})", incomingState));
                return;
            }
			
			Calretec.BusinessLogic.GDataAPI.GoogleAuth.output("Authorization code received.");
			
			// Blocks this thread until the token request returns. A null result is reported to the
			// user, and nothing is saved.
			uStorage.Data.WebAccountGoogleToken respText = Calretec.BusinessLogic.GDataAPI.GoogleAuth.performCodeExchange(code, codeVerifier, redirectUri, uPhoto.Secrets2.GmailClientID, uPhoto.Secrets2.GmailClientSecret); // thread is blocking until response is obtained from server

			if(respText == null) {
				MessageBox.Show(
					                this,
					                uPhoto.TR.Settings.Failed_to_obtain_access_token_from_Google, uPhoto.TR.Settings.Gmail_account,
					                MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			var respTextUserInfo = Calretec.BusinessLogic.GDataAPI.GoogleAuth.userinfoCall(respText.access_token);

            if(string.IsNullOrEmpty(respTextUserInfo)) {
                MessageBox.Show(
                                this,
                                uPhoto.TR.Settings.Failed_to_read_account_info_from_Google, uPhoto.TR.Settings.Gmail_account,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The userinfo JSON supplies name and email. The token is attached before saving, so
            // the stored account passes the connected test in mTestButtons.
            uStorage.Data.WebAccountGoogle account = Newtonsoft.Json.JsonConvert.DeserializeObject<uStorage.Data.WebAccountGoogle>(respTextUserInfo);

            account.Token = respText;
            uStorage.DB.DBInstance.Executor.WebAccounts_SetGmail(account);
                
            this.mLabel_Faktury.Text = string.Format(uPhoto.TR.Settings.Successfully_connected_as_0_1, account.name, account.email);
            this.mMain_Title.Text = uPhoto.TR.Settings.Gmail_account_is_connected;
            this.mButton_Autentication.Visible = false;
            this.button_remove.Visible = true;

        }

        private void mButton_Remove_Click(object sender, EventArgs e) {
            if(MessageBox.Show(this, uPhoto.TR.Settings.Do_you_want_to_remove_connected_Gmail, uPhoto.TR.Settings.Gmail_account, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // Passing null clears the stored Gmail account. Resetting mAccount then makes
            // mTestButtons show the disconnected panel.
            uStorage.DB.DBInstance.Executor.WebAccounts_SetGmail(null);
            mAccount = null;

            this.mTestButtons();
        }
    }
}
