/*
 * Fluent builder for one AmplitudeEvent: each method sets fields on the single event held in the
 * builder and returns the builder so that calls chain. Build returns that held event, and a later
 * call that sets the same field replaces the earlier value.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Calretec.BusinessLogic.Amplitude;

public sealed class EventBuilder
{
    private readonly AmplitudeEvent _event;

    public EventBuilder(string eventType)
    {
        _event = new AmplitudeEvent
        {
            EventType = eventType
        };
    }

    public EventBuilder ForUser(string userId)
    {
        _event.UserId = userId;
        return this;
    }

    public EventBuilder ForDevice(string deviceId)
    {
        _event.DeviceId = deviceId;
        return this;
    }

    public EventBuilder At(DateTimeOffset time)
    {
        // Stored as Unix epoch milliseconds with the offset applied, so 1970-01-01T00:00:01Z
        // becomes 1000.
        _event.Time = time.ToUnixTimeMilliseconds();
        return this;
    }

    public EventBuilder WithInsertId(string id)
    {
        _event.InsertId = id;
        return this;
    }

    public EventBuilder OnPlatform(string platform)
    {
        _event.Platform = platform;
        return this;
    }

    public EventBuilder InSession(long sessionId)
    {
        _event.SessionId = sessionId;
        return this;
    }

    public EventBuilder WithProperty(string key, object value)
    {
        // The dictionary is created on first use, so an event with no properties keeps it null; a
        // repeated key replaces the earlier value instead of throwing.
        _event.EventProperties ??= [];
        _event.EventProperties[key] = value;
        return this;
    }

    public EventBuilder WithUserProperty(string key, object value)
    {
        _event.UserProperties ??= [];
        _event.UserProperties[key] = value;
        return this;
    }

    public EventBuilder WithOsInfo()
    {
        // This also sets Platform, so calling it after OnPlatform discards that value; VersionName
        // stays null when the assembly carries no version.
        _event.OsName = PlatformNames.kj(1842609325);
        _event.OsVersion = Environment.OSVersion.Version.ToString();
        _event.Platform = PlatformNames.kj(1842609325);
        _event.Language = CultureInfo.CurrentUICulture.Name;
        _event.VersionName = Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        return this;
    }

    public AmplitudeEvent Build() => _event;
}
