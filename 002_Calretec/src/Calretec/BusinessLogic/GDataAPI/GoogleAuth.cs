/*
 * Implements Google OAuth 2.0 sign-in helpers for a desktop app: a free loopback port for the
 * browser redirect, PKCE values (random base64url strings, SHA-256, base64url encoding without
 * padding), the exchange of an authorization code for tokens, token refresh and a userinfo
 * request. Both token calls post a form-encoded body to the token endpoint and turn the JSON reply
 * into a WebAccountGoogleToken. A WebException raised while reading the reply yields null, and the
 * server's status and body are logged when it sent an HTTP error. Progress messages all pass
 * through output, which writes to both the console and the shared Logger.
 */
using uStorage.Data;
using uCoreServices.Logger;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;

namespace Calretec.BusinessLogic.GDataAPI;

public class GoogleAuth
{
    /// <summary>
    /// refreshCode and userinfoCall build their requests from literal URLs equal to tokenEndpoint
    /// and userInfoEndpoint, so changing an endpoint means editing those literals as well.
    /// </summary>
    public const string authorizationEndpoint = "https://accounts.google.com/o/oauth2/v2/auth";
    public const string tokenEndpoint = "https://www.googleapis.com/oauth2/v4/token";
    public const string userInfoEndpoint = "https://www.googleapis.com/oauth2/v3/userinfo";
    
    /// <summary>
    /// Returns a random, unused port.
    /// </summary>
    public static int GetRandomUnusedPort()
    {
        int port;
        // Binding to port 0 makes the OS pick a free loopback port. The listener is then stopped
        // so the caller can bind that port for the redirect, and the port is only known to be free
        // at the moment of the call.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Sends a refresh_token grant and returns the deserialized token, or null when the reply fails
    /// with a WebException. Errors while writing the request body are outside the try block and
    /// reach the caller.
    /// </summary>
    public static WebAccountGoogleToken refreshCode(string refresh_token, string clientId, string clientSecret)
    {
        string postString ;

        output("Refreshing the Access Token");
        var tokenRequestUri = "https://www.googleapis.com/oauth2/v4/token";
        
        postString = string.Format(
            "client_id={0}&client_secret={1}&refresh_token={2}&grant_type=refresh_token", clientId,
            clientSecret, refresh_token);
        
        var httpWebRequest = (HttpWebRequest) WebRequest.Create(tokenRequestUri);
        httpWebRequest.Method = "POST";
        httpWebRequest.ContentType = "application/x-www-form-urlencoded";
        httpWebRequest.Accept = "Accept=text/html,application/xhtml+xml,*/*";

        // ContentLength is set from the ASCII byte count before the request stream is opened, so
        // it matches exactly the bytes written.
        var postBytes = Encoding.ASCII.GetBytes(postString);
        httpWebRequest.ContentLength = postBytes.Length;
        var getRequestStream = httpWebRequest.GetRequestStream();
        getRequestStream.Write(postBytes, 0, postBytes.Length);
        getRequestStream.Close();

        try
        {
            // GetResponse throws a WebException for non-success HTTP statuses, so error replies
            // are handled in the catch block and not here.
            using var streamReader = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream());
            var tempString = streamReader.ReadToEnd();
            output("Access Token response received");

            return JsonConvert.DeserializeObject<WebAccountGoogleToken>(tempString);
        }
        catch (WebException ex)
        {
            // Only ProtocolError exceptions carry a server response. Timeouts and connection
            // failures return null without logging a body.
            if (ex.Status != WebExceptionStatus.ProtocolError) return null;
            if (!(ex.Response is HttpWebResponse response)) return null;
            output("Status Code : " + response.StatusCode);

            using var streamReader1 = new StreamReader(response.GetResponseStream());
            output(streamReader1.ReadToEnd());
        }

        return null;
    }

    /// <summary>
    /// Exchanges the authorization code from the browser redirect, with the PKCE code verifier, for
    /// the account's tokens. Returns null on any WebException, logging the status and body when the
    /// server answered with an HTTP error.
    /// </summary>
    public static WebAccountGoogleToken performCodeExchange(string code, string code_verifier, string redirectURI, string clientId, string clientSecret)
    {
        output("Exchanging code for tokens...");

        // Only the redirect URI is escaped. Under PKCE, code_verifier must be the same value whose
        // challenge went with the authorization request, or the server rejects the code.
        var tokenRequestBody = string.Format(
            "code={0}&redirect_uri={1}&client_id={2}&code_verifier={3}&client_secret={4}&scope=&grant_type=authorization_code",
            code, Uri.EscapeDataString(redirectURI), clientId, code_verifier, clientSecret);

        var tokenRequest = (HttpWebRequest)WebRequest.Create(tokenEndpoint);
        tokenRequest.Method = "POST";
        tokenRequest.ContentType = "application/x-www-form-urlencoded";
        tokenRequest.Accept = "Accept=text/html,application/xhtml+xml,*/*";
        var byteVersion = Encoding.ASCII.GetBytes(tokenRequestBody);
        tokenRequest.ContentLength = byteVersion.Length;
        var stream = tokenRequest.GetRequestStream();
        stream.Write(byteVersion, 0, byteVersion.Length);
        stream.Close();

        try
        {
            using var reader = new StreamReader(((HttpWebResponse)tokenRequest.GetResponse()).GetResponseStream());
            var responseText = reader.ReadToEnd();
            output("Token response received");

            return JsonConvert.DeserializeObject<WebAccountGoogleToken>(responseText);
        }
        catch (WebException ex)
        {
            if (ex.Status != WebExceptionStatus.ProtocolError) return null;
            if (!(ex.Response is HttpWebResponse response)) return null;
            output("HTTP: " + response.StatusCode);

            using var reader = new StreamReader(response.GetResponseStream());
            output(reader.ReadToEnd());
        }

        return null;
    }

    /// <summary>
    /// Sends a GET with a Bearer header and returns the raw JSON text after logging it. No
    /// exception is caught here, so a failed request throws to the caller.
    /// </summary>
    public static string userinfoCall(string access_token)
    {
        output("Making API Call to Userinfo....");
        var request = (HttpWebRequest)WebRequest.Create("https://www.googleapis.com/oauth2/v3/userinfo");
        request.Method = "GET";
        request.Headers.Add(string.Format("Authorization: Bearer {0}", access_token));
        request.ContentType = "application/x-www-form-urlencoded";
        request.Accept = "Accept=text/html,application/xhtml+xml,*/*";
        var response = request.GetResponse();
        string responseText = null;
        using StreamReader sr = new StreamReader(response.GetResponseStream());
        responseText = sr.ReadToEnd();
        output(responseText);
        return responseText;
    }

    public static void output(string output)
    {
        Console.WriteLine(output);
        Logger.Append(output);
    }

    /// <summary>
    /// Produces length cryptographically random bytes, encoded as base64url. For example, 32 bytes
    /// give 44 base64 characters with one '=', which becomes 43 characters once the padding is
    /// stripped.
    /// </summary>
    public static string randomDataBase64url(uint length)
    {
        var rng = new RNGCryptoServiceProvider();
        var bytes = new byte[length];

        rng.GetBytes(bytes);
        return base64urlencodeNoPadding(bytes);
    }

    /// <summary>
    /// Returns the SHA256 hash of the input string.
    /// </summary>
    public static byte[] sha256(string inputStirng)
    {
        // Encoding.ASCII replaces any non-ASCII character with '?'. The PKCE verifiers made by
        // randomDataBase64url are pure ASCII, so their hash is unaffected.
        var bytes = Encoding.ASCII.GetBytes(inputStirng);
        var sha256 = new SHA256Managed();
        return sha256.ComputeHash(bytes);
    }

    /// <summary>
    /// Base64url no-padding encodes the given input buffer.
    /// </summary>
    public static string base64urlencodeNoPadding(byte[] buffer)
    {
        // Example: the bytes 0xFB 0xFF encode to "+/8=", which becomes "-_8" after the
        // replacements below.
        var base64 = Convert.ToBase64String(buffer);

        //Converts base64 to base64url.
        base64 = base64.Replace("+", "-");
        base64 = base64.Replace("/", "_");
        //Strips padding.
        base64 = base64.Replace("=", "");

        return base64;
    }
}
