using System;
using System.Net;

namespace Calretec.BusinessLogic.GDataAPI;

/// <summary>
/// The browser sign-in the Google account pages start (ucAccount_Gmail, ucAccount_Google): OAuth
/// with PKCE over a loopback listener.
/// </summary>
public static class GoogleSignIn
{
    /// <summary>
    /// Starts a listener on a free loopback port and sends the browser to Google's authorization
    /// page for the scope and client. onRedirect gets the redirect's context with the state,
    /// verifier and redirect URI of this request and the listener (on the listener's thread);
    /// nothing comes when the listener is aborted. The listener is returned so that the caller can
    /// abort it.
    /// </summary>
    public static HttpListener Start(string scope, string clientId, Action<HttpListenerContext, string, string, string, HttpListener> onRedirect)
    {
        string state = GoogleAuth.randomDataBase64url(32);
        string codeVerifier = GoogleAuth.randomDataBase64url(32);
        string codeChallenge = GoogleAuth.base64urlencodeNoPadding(GoogleAuth.sha256(codeVerifier));
        string redirectUri = string.Format("http://{0}:{1}/", IPAddress.Loopback, GoogleAuth.GetRandomUnusedPort());

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(redirectUri);
        listener.Start();
        listener.BeginGetContext(result =>
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                // Aborted by the caller or by a newer sign-in.
                return;
            }
            onRedirect(context, state, codeVerifier, redirectUri, listener);
        }, null);

        string authorizationRequest = string.Format("{0}?response_type=code&scope={1}&redirect_uri={2}&client_id={3}&state={4}&code_challenge={5}&code_challenge_method=S256",
            GoogleAuth.authorizationEndpoint,
            Uri.EscapeDataString(scope),
            Uri.EscapeDataString(redirectUri),
            clientId,
            state,
            codeChallenge);
        Calretec.Platform.Process.StartShell(authorizationRequest);
        return listener;
    }
}
