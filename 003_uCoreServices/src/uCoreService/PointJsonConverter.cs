/*
 * Writes a System.Drawing.Point as a JSON object with PointX and PointY integer properties and
 * reads it back in the same shape.
 */
using System;
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace uCoreService;

internal sealed class PointJsonConverter : JsonConverter<Point>
{
    private const string XPropertyName = "PointX";

    private const string YPropertyName = "PointY";

    /// <summary>
    /// ParseValue consumes the whole object and leaves the reader past it, as a converter must. A
    /// missing property reads as 0, so {} gives Point(0, 0).
    /// </summary>
    public override Point Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using var document = JsonDocument.ParseValue(ref reader);
        var root = document.RootElement;
        var x = root.TryGetProperty(XPropertyName, out var xElement) ? xElement.GetInt32() : 0;
        var y = root.TryGetProperty(YPropertyName, out var yElement) ? yElement.GetInt32() : 0;
        return new Point(x, y);
    }

    public override void Write(Utf8JsonWriter writer, Point value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        writer.WriteNumber(XPropertyName, value.X);
        writer.WriteNumber(YPropertyName, value.Y);
        writer.WriteEndObject();
    }
}
