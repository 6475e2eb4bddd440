/*
 * Sends one email with file attachments through the Gmail API on behalf of a Google web account.
 * SendIt turns the account's stored token into a UserCredential, builds an AE.Net.Mail message,
 * saves it as text, base64url-encodes it and posts it as the Raw message of the account's user.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using AE.Net.Mail;
using uStorage.Data;
using uCoreServices.FAL;

namespace Calretec.BusinessLogic.Gmail {
    public class GoogleMailer {

        static string[] scopes = new string[] { GmailService.Scope.GmailSend };
        static string ApplicationName = "Calretec.NET";

        public void SendIt(WebAccountGoogle acc, string subject, string recipient, List<string> files, string body) {

            // Copies every field of the stored token so the credential has both the access token
            // and the refresh token.
            Google.Apis.Auth.OAuth2.Responses.TokenResponse token = new Google.Apis.Auth.OAuth2.Responses.TokenResponse ();
            token.AccessToken = acc.Token.access_token;
            token.ExpiresInSeconds = acc.Token.expires_in;
            token.IdToken = acc.Token.id_token;
            token.RefreshToken = acc.Token.refresh_token;
            token.TokenType = acc.Token.token_type;

            Google.Apis.Auth.OAuth2.ClientSecrets secrets = new Google.Apis.Auth.OAuth2.ClientSecrets();
            // Client id and secret come from LookupKeys; the flow built from them and the Google
            // authorization and token endpoints is what the credential uses to renew the token.
            secrets.ClientId = LookupKeys.LookupKey7;
            secrets.ClientSecret = LookupKeys.LookupKey8;

            Google.Apis.Auth.OAuth2.UserCredential credential = new UserCredential(
                new Google.Apis.Auth.OAuth2.Flows.AuthorizationCodeFlow(
                    new Google.Apis.Auth.OAuth2.Flows.AuthorizationCodeFlow.Initializer("https://accounts.google.com/o/oauth2/v2/auth",
                    "https://oauth2.googleapis.com/token") { ClientSecrets = secrets }
                    ),
                acc.email,
                token
                );

            MailMessage message = new MailMessage() { Subject = subject };
            message.Body = body;
            message.From = new System.Net.Mail.MailAddress(acc.email);
            message.To.Add(new System.Net.Mail.MailAddress(recipient));
            message.ReplyTo.Add(message.From);
            // Each file is read whole into memory and typed by its name; an unreadable file throws
            // before anything is sent.
            foreach (string item in files) {
                FileInfoExt finfo = new FileInfoExt(item);
                byte[] content = System.IO.File.ReadAllBytes(item);
                message.Attachments.Add(new Attachment(content, FileNames.GetMIME(finfo.Name), finfo.Name, true));

            }
            StringWriter stringWriter = new StringWriter();
            message.Save(stringWriter);

            var service = new GmailService(
                new Google.Apis.Services.BaseClientService.Initializer() {
                    HttpClientInitializer = credential,
                    ApplicationName = ApplicationName
                });
            var messages = service.Users.Messages;
            // Execute sends synchronously as the user acc.email, so a rejected request surfaces as
            // an exception from this call.
            var msgResponce = messages.Send(new global::Google.Apis.Gmail.v1.Data.Message {
                Raw = Base64UrlEncodeAlt(stringWriter.ToString())
            },
            acc.email
            ).Execute();

        }
        /// <summary>
        /// Gmail's Raw field takes base64url: "+" becomes "-", "/" becomes "_" and "=" padding is
        /// dropped, so "hi?" encodes to "aGk/" and is sent as "aGk_", and "hi" goes from "aGk=" to
        /// "aGk".
        /// </summary>
        private static string Base64UrlEncodeAlt(string input) {
            var inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            return Convert.ToBase64String(inputBytes).Replace('+', '-').Replace('/', '_').Replace("=", string.Empty);
        }


    }
}
