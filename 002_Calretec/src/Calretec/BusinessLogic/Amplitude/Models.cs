/*
 * Holds the data shapes for the Amplitude client: AmplitudeEvent is what TrackAsync serializes for
 * each entry of the events array, and AmplitudeException is what the client throws when a reply
 * fails or cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Calretec.BusinessLogic.Amplitude;

/// <summary>
/// Each property names its wire field explicitly, and the client's serializer options drop nulls,
/// so only the fields that are set reach the request.
/// </summary>
public sealed class AmplitudeEvent
{
    [JsonPropertyName("user_id")]
    public string? UserId { get; set; }

    [JsonPropertyName("device_id")]
    public string? DeviceId { get; set; }

    /// <summary>
    /// required means any object initializer must set EventType, or the code does not compile.
    /// </summary>
    [JsonPropertyName("event_type")]
    public required string EventType { get; set; }

    [JsonPropertyName("time")]
    public long? Time { get; set; }

    [JsonPropertyName("event_properties")]
    public Dictionary<string, object?>? EventProperties { get; set; }

    [JsonPropertyName("user_properties")]
    public Dictionary<string, object?>? UserProperties { get; set; }

    [JsonPropertyName("groups")]
    public Dictionary<string, object>? Groups { get; set; }

    [JsonPropertyName("version_name")]
    public string? VersionName { get; set; }

    [JsonPropertyName("platform")]
    public string? Platform { get; set; }

    [JsonPropertyName("os_name")]
    public string? OsName { get; set; }

    [JsonPropertyName("os_version")]
    public string? OsVersion { get; set; }

    [JsonPropertyName("device_brand")]
    public string? DeviceBrand { get; set; }

    [JsonPropertyName("device_manufacturer")]
    public string? DeviceManufacturer { get; set; }

    [JsonPropertyName("device_model")]
    public string? DeviceModel { get; set; }

    [JsonPropertyName("country")]
    public string? Country { get; set; }

    [JsonPropertyName("region")]
    public string? Region { get; set; }

    [JsonPropertyName("city")]
    public string? City { get; set; }

    [JsonPropertyName("language")]
    public string? Language { get; set; }

    [JsonPropertyName("session_id")]
    public long? SessionId { get; set; }

    [JsonPropertyName("insert_id")]
    public string? InsertId { get; set; }

    /// <summary>
    /// Unlike the other properties, this one starts non-null, so it is sent unless set to null,
    /// which omits it.
    /// </summary>
    [JsonPropertyName("ip")]
    public string? Ip { get; set; } = "$remote";
}

public sealed class AmplitudeException(int statusCode, string message) : Exception(message)
{
    /// <summary>
    /// Holds the HTTP status of a failed reply, or 0 when a successful reply could not be parsed.
    /// </summary>
    public int StatusCode { get; } = statusCode;
}
