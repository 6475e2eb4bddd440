/*
 * Creates HttpWebRequest objects from a string or a Uri and sets the User-Agent header to
 * "uStudio" on each, so every server call made through it identifies itself the same way.
 */
using System;
using System.Net;

namespace uCoreServices.Server
{
    public class HttpRequestFactory
    {
        public HttpRequestFactory()
        {
        }

        public static HttpWebRequest CreateRequest(String url)
        {

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.UserAgent = "uStudio";
            return request;
        }

        public static HttpWebRequest CreateRequest(Uri uri)
        {

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.UserAgent = "uStudio";
            return request;
        }
    }
}
