using System;
using Calretec.BusinessLogic.GDataAPI;

namespace Calretec.UI.Settings {
    public partial class ucAccount_Gmail {

        /// <summary>
        /// Starts the browser sign-in (GoogleSignIn): the redirect, with the state, verifier and
        /// redirect URI of this request, goes to mHttpListener_JeadenKontext on the UI thread. A
        /// sign-in still waiting is aborted first.
        /// </summary>
        private void mButton_Autentication_Click(object sender, EventArgs e) {
            Finit();

            string scope = "openid email profile " + Google.Apis.Gmail.v1.GmailService.Scope.GmailSend;
            this.mHttpListener = GoogleSignIn.Start(scope, uPhoto.Secrets2.GmailClientID,
                (context, state, codeVerifier, redirectUri, listener) => BeginInvoke(new Action(() => mHttpListener_JeadenKontext(context, state, codeVerifier, redirectUri, listener))));
            this.mStep = eStep.Authenticating;
        }
    }
}
