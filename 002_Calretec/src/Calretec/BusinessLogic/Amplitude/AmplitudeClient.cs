/*
 * Sends analytics to Amplitude over HTTP: TrackAsync posts events as one JSON body, and
 * IdentifyAsync posts user properties as a form field holding JSON. Both use one HttpClient, which
 * the instance owns and Dispose releases, and both route every reply through ParseResponseAsync,
 * which turns failures into AmplitudeException.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Calretec.BusinessLogic.Amplitude;

/// <summary>
/// Minimal Amplitude HTTP API client (track events and identify user properties).
/// </summary>
public sealed class AmplitudeClient : IDisposable
{
    private readonly string _apiKey;
    private readonly AmplitudeClientOptions _options;
    private readonly HttpClient _http;

    /// <summary>
    /// A null, empty or whitespace key throws here, and the timeout is copied into HttpClient now,
    /// so changing the options' Timeout later has no effect.
    /// </summary>
    public AmplitudeClient(string apiKey, AmplitudeClientOptions? options = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(apiKey);
        _apiKey = apiKey;
        _options = options ?? new AmplitudeClientOptions();
        _http = new HttpClient { Timeout = _options.Timeout };
    }

    /// <summary>
    /// Nulls are omitted and unattributed names become snake case, so the anonymous body's api_key
    /// and events keep their names.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
    };

    public Task<AmplitudeResponse> TrackAsync(AmplitudeEvent evt, CancellationToken ct = default)
        => TrackAsync([evt], ct);

    /// <summary>Sends one or more events via the HTTP API v2 endpoint.</summary>
    public async Task<AmplitudeResponse> TrackAsync(IReadOnlyList<AmplitudeEvent> events, CancellationToken ct = default)
    {
        return await PostJsonAsync<AmplitudeResponse>(_options.BatchEndpoint, new
        {
            api_key = _apiKey,
            events,
        }, ct).ConfigureAwait(false);
    }

    /// <summary>Writes user properties via the HTTP identify API.</summary>
    public async Task<AmplitudeResponse> IdentifyAsync(IdentifyOperation identify, CancellationToken ct = default)
    {
        ArgumentNullException.ThrowIfNull(identify);

        // The form field identification carries a JSON array, so the single operation is wrapped
        // in an array and serialized to a string first.
        var body = JsonSerializer.Serialize(new[] { identify }, JsonOptions);
        var form = new FormUrlEncodedContent(new[]
        {
            new KeyValuePair<string, string>("api_key", _apiKey),
            new KeyValuePair<string, string>("identification", body),
        });

        var response = await _http.PostAsync(_options.IdentifyEndpoint, form, ct).ConfigureAwait(false);
        return await ParseResponseAsync(response, ct).ConfigureAwait(false);
    }

    private async Task<T> PostJsonAsync<T>(string url, object body, CancellationToken ct)
    {
        // Serializing as object makes the serializer write the anonymous type's runtime members.
        var json = JsonSerializer.Serialize<object>(body, JsonOptions);

        using var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
        var response = await _http.PostAsync(url, content, ct).ConfigureAwait(false);
        // The double cast succeeds only when T is AmplitudeResponse, as in TrackAsync.
        return (T)(object)await ParseResponseAsync(response, ct).ConfigureAwait(false);
    }

    private static async Task<AmplitudeResponse> ParseResponseAsync(HttpResponseMessage response, CancellationToken ct)
    {
        // The body is read before the status check so a failure can carry the server's text.
        var content = await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
            throw new AmplitudeException((int)response.StatusCode, content);
        }

        // A plain-text reply of success, in any case and with surrounding whitespace, is not JSON
        // and maps straight to code 200.
        if (content.Trim().Equals("success", StringComparison.OrdinalIgnoreCase))
        {
            return new AmplitudeResponse { Code = 200 };
        }

        // A body of JSON null deserializes to null and is reported with status code 0.
        return JsonSerializer.Deserialize<AmplitudeResponse>(content, JsonOptions)
               ?? throw new AmplitudeException(0, "Could not parse Amplitude response.");
    }

    public void Dispose() => _http.Dispose();
}
