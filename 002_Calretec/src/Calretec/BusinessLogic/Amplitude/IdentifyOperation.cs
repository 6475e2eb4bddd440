/*
 * JSON shape for an identify call: user and device ids may be null, while the required
 * UserProperties map must be set in the object initializer.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Calretec.BusinessLogic.Amplitude;

public sealed class IdentifyOperation
{
    [JsonPropertyName("user_id")]
    public string? UserId { get; set; }

    [JsonPropertyName("device_id")]
    public string? DeviceId { get; set; }

    [JsonPropertyName("user_properties")]
    public required Dictionary<string, object> UserProperties { get; set; }
}
