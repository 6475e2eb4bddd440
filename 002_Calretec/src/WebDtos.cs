/*
 * Data shapes for JSON web API replies and a raw HTTP result with code and error text.
 * Newtonsoft.Json maps the mostly lower-case field names to JSON keys. Width, height, creationTime
 * and isWriteable are held as strings, so callers parse them themselves.
 */
using System;
using Newtonsoft.Json;

internal sealed class HttpJsonResult
{
    public string Json;
    public int HttpCode;
    public string Error;
}

internal sealed class BatchCreateResponse
{
    public MediaUploadItem[] newMediaItemResults;
}

internal sealed class MediaUploadItem
{
    public string uploadToken;
    public ApiError status;
    public MediaItem mediaItem;
}

internal sealed class MediaItem
{
    public string Id;
    public string productUrl;
    public string description;
    public string baseUrl;
    public MediaMetadata mediaMetadata;
    public string filename;

    /// <summary>
    /// LoadedAt and CachedAt are skipped by both JSON and field-level binary serialization, so
    /// after deserialization they keep the default DateTime until they are set in memory.
    /// </summary>
    [NonSerialized]
    [JsonIgnore]
    public DateTime LoadedAt;

    [NonSerialized]
    [JsonIgnore]
    public DateTime CachedAt;
}

internal sealed class MediaMetadata
{
    public string width;
    public string height;
    public string creationTime;
}

internal sealed class AlbumEntry
{
    public string productUrl;
    public string Id;
    public string title;
    public string isWriteable;
}

internal sealed class ApiError
{
    public string message;
}

internal sealed class UserInfo
{
    public string Name;
}

internal sealed class AuthInfo
{
    public UserInfo User;
    public string Token;
}

internal sealed class ItemCollection
{
    public AuthInfo[] Items;
    public string Cursor;
}
