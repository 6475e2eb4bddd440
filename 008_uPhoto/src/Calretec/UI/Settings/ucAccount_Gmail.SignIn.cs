using System;
using System.Net;
using Calretec.BusinessLogic.GDataAPI;

namespace Calretec.UI.Settings {
    public partial class ucAccount_Gmail {

        /// <summary>
        /// Starts the browser sign-in (OAuth with PKCE over a loopback listener): the browser is
        /// sent to Google's authorization page, and the listener hands the redirect, with the state,
        /// verifier and redirect URI of this request, to mHttpListener_JeadenKontext on the UI
        /// thread. A sign-in still waiting is aborted first.
        /// </summary>
        private void mButton_Autentication_Click(object sender, EventArgs e) {
            Finit();

            string state = GoogleAuth.randomDataBase64url(32);
            string codeVerifier = GoogleAuth.randomDataBase64url(32);
            string codeChallenge = GoogleAuth.base64urlencodeNoPadding(GoogleAuth.sha256(codeVerifier));
            string redirectUri = string.Format("http://{0}:{1}/", IPAddress.Loopback, GoogleAuth.GetRandomUnusedPort());

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(redirectUri);
            listener.Start();
            this.mHttpListener = listener;
            this.mStep = eStep.Authenticating;

            listener.BeginGetContext(result => {
                HttpListenerContext context;
                try {
                    context = listener.EndGetContext(result);
                } catch (Exception) {
                    // Aborted by Finit or by a newer sign-in.
                    return;
                }
                BeginInvoke(new Action(() => mHttpListener_JeadenKontext(context, state, codeVerifier, redirectUri, listener)));
            }, null);

            string scope = "openid email profile " + Google.Apis.Gmail.v1.GmailService.Scope.GmailSend;
            string authorizationRequest = string.Format("{0}?response_type=code&scope={1}&redirect_uri={2}&client_id={3}&state={4}&code_challenge={5}&code_challenge_method=S256",
                GoogleAuth.authorizationEndpoint,
                Uri.EscapeDataString(scope),
                Uri.EscapeDataString(redirectUri),
                uPhoto.Secrets2.GmailClientID,
                state,
                codeChallenge);
            Calretec.Platform.Process.StartShell(authorizationRequest);
        }
    }
}
