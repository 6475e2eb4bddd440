// Stand-in for Google.Apis.Gmail.v1 (the Gmail API client), which no registry serves here.
// Only the members the program calls. The Gmail service can't be reached from this build: a send
// request fails with "not signed in" (GoogleApiException, status 401), as a refused call does.
using System.Net;
using Google;
using Google.Apis.Services;

namespace Google.Apis.Gmail.v1
{
    public class GmailService
    {
        public static class Scope
        {
            public const string GmailSend = "https://www.googleapis.com/auth/gmail.send";
        }

        public GmailService(BaseClientService.Initializer initializer)
        {
            ApplicationName = initializer.ApplicationName;
            Users = new UsersResource(this);
        }

        public string Name => "gmail";

        public string ApplicationName { get; }

        public UsersResource Users { get; }
    }

    public class UsersResource
    {
        public UsersResource(GmailService service)
        {
            Messages = new MessagesResource(service);
        }

        public MessagesResource Messages { get; }

        public class MessagesResource
        {
            private readonly GmailService service;

            public MessagesResource(GmailService service)
            {
                this.service = service;
            }

            public SendRequest Send(Data.Message body, string userId)
            {
                return new SendRequest(service, body, userId);
            }

            public class SendRequest
            {
                private readonly GmailService service;

                public SendRequest(GmailService service, Data.Message body, string userId)
                {
                    this.service = service;
                    Body = body;
                    UserId = userId;
                }

                public Data.Message Body { get; }

                public string UserId { get; }

                public Data.Message Execute()
                {
                    throw new GoogleApiException(service.Name, "Not signed in: the Gmail service can't be reached from this build.")
                    {
                        HttpStatusCode = HttpStatusCode.Unauthorized
                    };
                }
            }
        }
    }
}

namespace Google.Apis.Gmail.v1.Data
{
    public class Message
    {
        public string Id { get; set; }

        /// <summary>The whole message in RFC 2822 form, base64url encoded.</summary>
        public string Raw { get; set; }
    }
}
