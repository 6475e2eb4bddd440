/*
 * Serializable account records for connected web services. WebAccount is an empty abstract root
 * whose ProtoInclude tags 101 to 103 pick the Flickr, SmugMug or Google subclass when reading.
 * Flickr and SmugMug store a token and token secret plus user names. Google stores a nested token
 * object and profile fields named like the OpenID Connect standard claims.
 */
using ProtoBuf;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(101, typeof(WebAccountFlickr))]
    [ProtoInclude(102, typeof(WebAccountSmugmug))]
    [ProtoInclude(103, typeof(WebAccountGoogle))]
    public abstract class WebAccount
    {

    }

    [ProtoContract(SkipConstructor = true)]
    public class WebAccountFlickr : WebAccount
    {
        [ProtoMember(1)] public string FullName;
        [ProtoMember(2)] public string Token;
        [ProtoMember(3)] public string TokenSecret;
        [ProtoMember(4)] public string UserId;
        [ProtoMember(5)] public string Username;
    }

    [ProtoContract(SkipConstructor = true)]
    public class WebAccountSmugmug : WebAccount
    {
        [ProtoMember(1)] public string FullName;
        [ProtoMember(2)] public string Token;
        [ProtoMember(3)] public string TokenSecret;
        [ProtoMember(4)] public string Username;
    }

    [ProtoContract(SkipConstructor = true)]
    public class WebAccountGoogle : WebAccount
    {
        [ProtoMember(1)] public WebAccountGoogleToken Token;
        [ProtoMember(2)] public string sub;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public string given_name;
        [ProtoMember(5)] public string family_name;
        [ProtoMember(6)] public string profile;
        [ProtoMember(7)]  public string picture;
        [ProtoMember(8)] public string email;
    }

    /// <summary>
    /// Fields carry the OAuth 2.0 token response names; expires_in is a lifetime in seconds, not a
    /// point in time, so expiry has to be counted from when the token was received.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class WebAccountGoogleToken
    {
        [ProtoMember(1)] public string access_token;
        [ProtoMember(2)] public string token_type;
        [ProtoMember(3)] public int expires_in;
        [ProtoMember(4)] public string refresh_token;
        [ProtoMember(5)] public string id_token;
    }
}
