/*
 * Shows whether a Google account is connected and completes the OAuth loopback sign-in. showData
 * picks the start or connected panel from the account field, which Init sets and btnRemove_Click
 * clears. getAccessToken handles the redirect that reaches the HttpListener. It answers the
 * browser, stops and drops the listener, and checks the query. It then trades the code for a token
 * through GoogleAuth, reads the user info, and stores the account in the database, replacing an
 * earlier Google account. Finit aborts a listener that is still waiting for the redirect.
 */
using Newtonsoft.Json;
using Calretec.BusinessLogic.GDataAPI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using uPhoto;
using uStorage;
using static uStorage.DB;
using uStorage.Data;

namespace Calretec.UI.Settings
{
    public partial class ucAccount_Google : UserControl, IAccountControl
    {
        /// <summary>
        /// Finit aborts the listener only in the Waiting state, and getAccessToken resets this to
        /// NoMessage as soon as a valid callback arrives.
        /// </summary>
        private enum ResultMessage
        {
            NoMessage,
            Waiting
        }

        WebAccountGoogle account;
        public event EventHandler OnActivate;
        private ResultMessage resultMessage;
        /// <summary>
        /// getAccessToken compares this listener with the one that raised the callback, then sets
        /// it to null after stopping it.
        /// </summary>
        HttpListener httpListener;
        public ucAccount_Google()
        {
            InitializeComponent();
            btnGoogle.Text = TR.Buttons.Authenticate;
            btnRemove.Text = TR.Buttons.Remove;
                lblInfo.Text = TR.Settings.GooglePhotos_text;
        }
        public void Init(WebAccount data)
        {
            // The cast throws InvalidCastException for any other WebAccount subtype; null passes
            // through and shows the not-connected state.
            this.account = (WebAccountGoogle)data;
            showData();

        }
        public void Finit()
        {
            if (httpListener != null)
            {
                if (resultMessage == ResultMessage.Waiting)
                {
                    httpListener.Abort();
                }

            }

        }
        /// <summary>
        /// Both panels share one position and size, so swapping their visibility swaps the whole
        /// body of the control.
        /// </summary>
        private void showData()
        {
            if (account == null)
            {
                lblSettings.Text = TR.Settings.No_connected_GooglePhotos_account;
                btnGoogle.Visible = true;
                btnRemove.Visible = false;
                pnlConnected.Visible = false;
                pnlStart.Visible = true;
                return;
            }
            lblSettings.Text = TR.Settings.GooglePhotos_account_is_connected;
            lblProperty.Text = string.Format(TR.Settings.You_are_connected_as_0_1, account.name, account.email);
            pnlConnected.Visible = true;
            pnlStart.Visible = false;
            btnGoogle.Visible = false;
            btnRemove.Visible = true;

        }
        private void getAccessToken(HttpListenerContext ctx, string expected_state, string pkceCodeVerifier, string authEndpoint, HttpListener sender)
        {
            GoogleAuth.output("getAccessToken");
            // A null context, or a listener that is no longer the current one, means the callback
            // belongs to a cancelled or replaced attempt, so that listener is only stopped and
            // nothing else changes.
            if (ctx == null || httpListener != sender)
            {
                GoogleAuth.output($"cancel listening ctx={ctx}, {sender}");
                if (sender.IsListening)
                    sender.Stop();
                return;
            }
            GoogleAuth.output($"good listening ctx");
            resultMessage = ResultMessage.NoMessage;
            string responseString;
            HttpListenerResponse response = ctx.Response;
            responseString = $@"<HTML><BODY> " + TR.Settings.Please_return_to_the_Calretec + @"</BODY></HTML>";
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(responseString);
            // Get a response stream and write the response to it.
            response.ContentLength64 = buffer.Length;
            System.IO.Stream output = response.OutputStream;
            output.Write(buffer, 0, buffer.Length);
            output.Close();
            // The listener is stopped and cleared once the browser reply is sent, so each attempt
            // accepts one redirect; the null field also makes a later Finit skip the abort.
            httpListener.Stop();
            Console.WriteLine("HTTP server stopped.");
            httpListener = null;
            // OnActivate is raised before the query is inspected, so subscribers hear of every
            // completed redirect, including error and malformed ones.
            OnActivate(this, null);
            if (ctx.Request.QueryString.Get("error") != null)
            {
                GoogleAuth.output(string.Format("Error returned in redirect request: {0}", ctx.Request.QueryString.Get("error")));
                return;
            }
            if (ctx.Request.QueryString.Get("code") == null
                || ctx.Request.QueryString.Get("state") == null)
            {
                GoogleAuth.output("Malformed authorization response. " + ctx.Request.QueryString);
                return;
            }

        // extracts the code
            string auth_code = ctx.Request.QueryString.Get("code");
            string incoming_state = ctx.Request.QueryString.Get("state");

            // Compares the receieved state to the expected value, to ensure that
            // this app made the request which resulted in authorization.
            if (incoming_state != expected_state)
            {
                GoogleAuth.output(string.Format("Received request with invalid state ({0})", incoming_state));
                return;
            }

            GoogleAuth.output("Authorization code received.");
            // The verifier and endpoint must be the ones used for the request that produced this
            // code; they go to the exchange together with the client ID and secret.
            WebAccountGoogleToken tokenResponse = GoogleAuth.performCodeExchange(auth_code, pkceCodeVerifier, authEndpoint, Secrets2.GoogleClientID, Secrets2.GoogleClientSecret);
            if (tokenResponse == null)
            {
                MessageBox.Show(this, TR.Settings.Failed_to_obtain_access_token_from_Google, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string userinfostring = GoogleAuth.userinfoCall(tokenResponse.access_token);
            if (string.IsNullOrEmpty(userinfostring))
            {
                MessageBox.Show(this, TR.Settings.Failed_to_read_account_info_from_Google, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The user info JSON supplies name and email, and the token is attached afterwards so
            // the stored record carries both.
            WebAccountGoogle _account = JsonConvert.DeserializeObject<WebAccountGoogle>(userinfostring);
            _account.Token = tokenResponse;
            // Only the first stored Google account is found; removing it before the add leaves the
            // new account in its place.
            WebAccountGoogle oldaccount = DBInstance.Executor.WebAccounts_Get().Where(p => p is WebAccountGoogle).FirstOrDefault() as WebAccountGoogle;
            if (oldaccount == null)
                DBInstance.Executor.WebAccounts_Add(_account);
            else
            {
                DBInstance.Executor.WebAccounts_Remove(oldaccount);
                DBInstance.Executor.WebAccounts_Add(_account);
            }
            // Labels and buttons are updated directly here, while the account field and panel
            // visibility keep their previous values.
            lblInfo.Text = string.Format(TR.Settings.Successfully_connected_as_0_1, _account.name, _account.email);
            lblSettings.Text = TR.Settings.GooglePhotos_account_is_connected;
            btnGoogle.Visible = false;
            btnRemove.Visible = true;
        }
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, TR.Settings.Do_you_want_to_remove_connected_GooglePhotos, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            // The record is deleted before the field is cleared, and showData then returns to the
            // start panel.
            DBInstance.Executor.WebAccounts_Remove(account);
            account = null;
            showData();
        }

    }

    public partial class ucAccount_Google //UI
    {
        private IContainer components = null;
        private Label lblSettings;
        private Button btnGoogle;
        private Panel pnlConnected;
        private Panel pnlStart;
        private Label lblInfo;
        private Label lblProperty;
        private Button btnRemove;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlStart and pnlConnected both sit at (4, 37) with size 371 by 180 and overlap, and
        /// showData keeps exactly one of them visible.
        /// </summary>
        private void InitializeComponent()
        {
            lblSettings = new Label();
            btnGoogle = new Button();
            pnlConnected = new Panel();
            btnRemove = new Button();
            lblProperty = new Label();
            pnlStart = new Panel();
            lblInfo = new Label();
            pnlConnected.SuspendLayout();
            pnlStart.SuspendLayout();
            SuspendLayout();
            //
            // lblSettings
            //
            lblSettings.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            lblSettings.Location = new Point(3, 0);
            lblSettings.Name = "lblSettings";
            lblSettings.Size = new Size(374, 34);
            lblSettings.TabIndex = 0;
            lblSettings.TextAlign = ContentAlignment.MiddleCenter;
            //
            // btnGoogle
            //
            btnGoogle.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnGoogle.Location = new Point(113, 133);
            btnGoogle.Name = "btnGoogle";
            btnGoogle.Size = new Size(146, 36);
            btnGoogle.TabIndex = 1;
            btnGoogle.UseVisualStyleBackColor = true;
            btnGoogle.Click += new EventHandler(btnGoogle_Click);
            //
            // pnlConnected
            //
            pnlConnected.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            pnlConnected.Controls.Add(btnRemove);
            pnlConnected.Controls.Add(lblProperty);
            pnlConnected.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            pnlConnected.Location = new Point(4, 37);
            pnlConnected.Name = "pnlConnected";
            pnlConnected.Size = new Size(371, 180);
            pnlConnected.TabIndex = 2;
            //
            // btnRemove
            //
            btnRemove.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnRemove.Location = new Point(113, 121);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new Size(146, 36);
            btnRemove.TabIndex = 2;
            btnRemove.UseVisualStyleBackColor = true;
            btnRemove.Click += new EventHandler(btnRemove_Click);
            //
            // lblProperty
            //
            lblProperty.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            lblProperty.Location = new Point(5, 43);
            lblProperty.Name = "lblProperty";
            lblProperty.Size = new Size(363, 63);
            lblProperty.TabIndex = 0;
            lblProperty.TextAlign = ContentAlignment.MiddleCenter;
            //
            // pnlStart
            //
            pnlStart.Controls.Add(lblInfo);
            pnlStart.Controls.Add(btnGoogle);
            pnlStart.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            pnlStart.Location = new Point(4, 37);
            pnlStart.Name = "pnlStart";
            pnlStart.Size = new Size(371, 180);
            pnlStart.TabIndex = 3;
            //
            // lblInfo
            //
            lblInfo.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            lblInfo.Location = new Point(5, 1);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(363, 129);
            lblInfo.TabIndex = 4;
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            //
            // ucAccount_Google
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblSettings);
            Controls.Add(pnlStart);
            Controls.Add(pnlConnected);
            Name = "ucAccount_Google";
            Size = new System.Drawing.Size(380, 220);
            pnlConnected.ResumeLayout(false);
            pnlStart.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
