using System;
namespace Calretec.BusinessLogic.Amplitude;

/// <summary>
/// Options for <see cref="AmplitudeClient"/>.
/// </summary>
public sealed class AmplitudeClientOptions
{
    /// <summary>HTTP API 2.0 batch endpoint (JSON body).</summary>
    public string BatchEndpoint { get; set; } = "https://api2.amplitude.com/2/httpapi";

    /// <summary>HTTP API 1.0 identify endpoint (form-encoded body).</summary>
    public string IdentifyEndpoint { get; set; } = "https://api.amplitude.com/identify";

    /// <summary>Events per request.</summary>
    public int MaxBatchSize { get; set; } = 1000;

    /// <summary>
    /// Read once by AmplitudeClient's constructor to configure its HttpClient; later changes are
    /// ignored.
    /// </summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(10);
}
