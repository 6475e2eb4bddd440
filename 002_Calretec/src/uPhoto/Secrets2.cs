/*
 * Exposes the API key and secret pairs for Flickr and SmugMug, and the client ID and secret pairs
 * for Google and Gmail, as static properties. Each property forwards to a LookupKeys member on
 * every read and stores no value of its own.
 */
namespace uPhoto
{
    public class Secrets2
    {
        public static string FlickrAPIKey =>
            global::LookupKeys.LookupKey1;

        public static string FlickrAPISecret =>
            global::LookupKeys.LookupKey2;

        public static string SmugMugAPIKey =>
            global::LookupKeys.LookupKey3;

        public static string SmugMugAPISecret =>
            global::LookupKeys.LookupKey4;

        public static string GoogleClientID =>
            global::LookupKeys.LookupKey5;

        public static string GoogleClientSecret =>
            global::LookupKeys.LookupKey6;

        public static string GmailClientID =>
            global::LookupKeys.LookupKey7;

        public static string GmailClientSecret =>
            global::LookupKeys.LookupKey8;
    }
}
