/*
 * Target for deserialising a JSON reply, with System.Text.Json mapping its snake_case keys onto
 * these properties and the server upload time kept as a 64-bit number.
 */
using System.Text.Json.Serialization;

namespace Calretec.BusinessLogic.Amplitude;

public sealed class AmplitudeResponse
{
    [JsonPropertyName("code")]
    public int Code { get; set; }

    [JsonPropertyName("events_ingested")]
    public int EventsIngested { get; set; }

    [JsonPropertyName("payload_size_bytes")]
    public int PayloadSizeBytes { get; set; }

    [JsonPropertyName("server_upload_time")]
    public long ServerUploadTime { get; set; }
}
