using System;
using Calretec.BusinessLogic.GDataAPI;

namespace Calretec.UI.Settings
{
    public partial class ucAccount_Google
    {
        /// <summary>
        /// Starts the browser sign-in (GoogleSignIn), as ucAccount_Gmail does: the redirect, with the
        /// state, verifier and redirect URI of this request, goes to getAccessToken on the UI
        /// thread. A sign-in still waiting is aborted first.
        /// </summary>
        private void btnGoogle_Click(object sender, EventArgs e)
        {
            Finit();

            // GooglePhotosAPI uploads, creates albums and adds media items: the append-only
            // Photos Library scope, with the userinfo scopes getAccessToken reads name and email by.
            string scope = "openid email profile https://www.googleapis.com/auth/photoslibrary.appendonly";
            httpListener = GoogleSignIn.Start(scope, uPhoto.Secrets2.GoogleClientID,
                (context, state, codeVerifier, redirectUri, listener) => BeginInvoke(new Action(() => getAccessToken(context, state, codeVerifier, redirectUri, listener))));
            resultMessage = ResultMessage.Waiting;
        }
    }
}
