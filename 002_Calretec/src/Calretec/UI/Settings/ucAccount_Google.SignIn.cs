using System;
using System.Net;
using Calretec.BusinessLogic.GDataAPI;

namespace Calretec.UI.Settings
{
    public partial class ucAccount_Google
    {
        /// <summary>
        /// Starts the browser sign-in (OAuth with PKCE over a loopback listener), as ucAccount_Gmail
        /// does: the browser is sent to Google's authorization page, and the listener hands the
        /// redirect, with the state, verifier and redirect URI of this request, to getAccessToken
        /// on the UI thread. A sign-in still waiting is aborted first.
        /// </summary>
        private void btnGoogle_Click(object sender, EventArgs e)
        {
            Finit();

            string state = GoogleAuth.randomDataBase64url(32);
            string codeVerifier = GoogleAuth.randomDataBase64url(32);
            string codeChallenge = GoogleAuth.base64urlencodeNoPadding(GoogleAuth.sha256(codeVerifier));
            string redirectUri = string.Format("http://{0}:{1}/", IPAddress.Loopback, GoogleAuth.GetRandomUnusedPort());

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(redirectUri);
            listener.Start();
            httpListener = listener;
            resultMessage = ResultMessage.Waiting;

            listener.BeginGetContext(result =>
            {
                HttpListenerContext context;
                try
                {
                    context = listener.EndGetContext(result);
                }
                catch (Exception)
                {
                    // Aborted by Finit or by a newer sign-in.
                    return;
                }
                BeginInvoke(new Action(() => getAccessToken(context, state, codeVerifier, redirectUri, listener)));
            }, null);

            // GooglePhotosAPI uploads, creates albums and adds media items: the append-only
            // Photos Library scope, with the userinfo scopes getAccessToken reads name and email by.
            string scope = "openid email profile https://www.googleapis.com/auth/photoslibrary.appendonly";
            string authorizationRequest = string.Format("{0}?response_type=code&scope={1}&redirect_uri={2}&client_id={3}&state={4}&code_challenge={5}&code_challenge_method=S256",
                GoogleAuth.authorizationEndpoint,
                Uri.EscapeDataString(scope),
                Uri.EscapeDataString(redirectUri),
                uPhoto.Secrets2.GoogleClientID,
                state,
                codeChallenge);
            Calretec.Platform.Process.StartShell(authorizationRequest);
        }
    }
}
