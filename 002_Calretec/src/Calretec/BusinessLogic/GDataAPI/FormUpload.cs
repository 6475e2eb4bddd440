/*
 * Builds multipart/form-data request bodies and sends them as HTTP POSTs. MultipartFormDataPost
 * creates a fresh boundary and reports the matching content type through its out parameter. It
 * then returns the body that GetMultipartFormData encodes with that boundary, without sending it.
 * PostForm writes such a body to a POST request and returns the server's response.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace Calretec.BusinessLogic.GDataAPI
{
    public static partial class FormUpload
    {
        static Encoding _encoding = Encoding.UTF8;

        public static byte[] MultipartFormDataPost(
            string postUrl, string userAgent, Dictionary<string, Object> postParameters, out string contentType)
        {
            // The N format gives 32 hex digits with no dashes, so the boundary is ten dashes
            // followed by 32 hex characters and is new on each call.
            string boundary = string.Format("----------{0:N}", Guid.NewGuid());
            // The header must name exactly the boundary used inside the body, or the server cannot
            // split the parts.
            contentType = "multipart/form-data; boundary=" + boundary;
            return GetMultipartFormData(postParameters, boundary);
        }

        private static HttpWebResponse PostForm(
            string postUrl, string userAgent, string contentType, byte[] data)
        {
            // WebRequest.Create picks the request class from the URL scheme. A non-HTTP scheme
            // gives a class that the as cast turns into null, which the check below rejects.
            var http = WebRequest.Create(postUrl) as HttpWebRequest;
            if (http == default(HttpWebRequest))
            {
                throw new NullReferenceException("request is not a http request");
            }

            http.Method = "POST";
            http.ContentType = contentType;
            http.UserAgent = userAgent;
            http.CookieContainer = new CookieContainer();
            // The length is set before the stream is opened, and it has to match the bytes written
            // below.
            http.ContentLength = data.Length;

            using (Stream stream = http.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
                stream.Close();
            }

            // GetResponse throws a WebException for error status codes, so a returned response
            // means the server answered with a success status.
            return http.GetResponse() as HttpWebResponse;
        }
    }
}
