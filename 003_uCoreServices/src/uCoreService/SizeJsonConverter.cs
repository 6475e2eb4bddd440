/*
 * Writes a System.Drawing.Size as a JSON object with SizeWidth and SizeHeight integer properties
 * and reads that shape back. It mirrors the Point converter.
 */
using System;
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace uCoreService;

internal sealed class SizeJsonConverter : JsonConverter<Size>
{
    private const string WidthPropertyName = "SizeWidth";

    private const string HeightPropertyName = "SizeHeight";

    /// <summary>
    /// ParseValue consumes the whole object and leaves the reader after it, as converters must. A
    /// missing property defaults to 0, so {"SizeWidth":5} gives Size(5, 0).
    /// </summary>
    public override Size Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using var document = JsonDocument.ParseValue(ref reader);
        var root = document.RootElement;
        var width = root.TryGetProperty(WidthPropertyName, out var widthElement) ? widthElement.GetInt32() : 0;
        var height = root.TryGetProperty(HeightPropertyName, out var heightElement) ? heightElement.GetInt32() : 0;
        return new Size(width, height);
    }

    public override void Write(Utf8JsonWriter writer, Size value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        writer.WriteNumber(WidthPropertyName, value.Width);
        writer.WriteNumber(HeightPropertyName, value.Height);
        writer.WriteEndObject();
    }
}
