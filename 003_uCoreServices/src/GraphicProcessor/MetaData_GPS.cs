/*
 * Holds GPS data in EXIF style: latitude and longitude as degree/minute/second rationals with N/S
 * and E/W reference letters, plus an altitude. FromDecimal converts from GPSDecimal by moving the
 * sign into the reference letters, and ToDecimal converts back by restoring the sign from them.
 * DMS performs the split into parts and is also used by GPSDecimal.ToStringDegree.
 */
using System;
using GraphicProcessor.Exif;
using ProtoBuf;

namespace GraphicProcessor;

[ProtoContract]
public sealed class MetaData_GPS
{
    [ProtoMember(1)]
    public GPSRational Latitude;

    [ProtoMember(2)]
    public GPSRational Longitude;

    [ProtoMember(3)]
    public URational Altitude;

    [ProtoMember(4)]
    public string LatitudeRef;

    [ProtoMember(5)]
    public string LongitudeRef;

    [ProtoMember(6)]
    public int AltitudeRef;

    /// <summary>
    /// Altitude is not checked. ToDecimal dereferences Latitude and Longitude, so check this
    /// property before calling it.
    /// </summary>
    public bool Empty => Latitude == null || Longitude == null || string.IsNullOrEmpty(LatitudeRef) ||
                         string.IsNullOrEmpty(LongitudeRef);

    /// <summary>
    /// Builds whole-number parts with denominator 1 and a zero altitude. DMS rounds seconds to
    /// whole numbers, so converting there and back can shift the point by up to half a second of
    /// arc.
    /// </summary>
    public static MetaData_GPS FromDecimal(GPSDecimal dec)
    {
        var anon = new MetaData_GPS
        {
            Altitude = new URational(0uL, "{0}"), AltitudeRef = 0
        };
        DMS(Convert.ToDouble(dec.Latitude), out var hours, out var minutes, out var seconds);
        var h = new Rational(Convert.ToInt32(hours), 1, "{0}");
        var m = new Rational(Convert.ToInt32(minutes), 1, "{0}");
        var s = new Rational(Convert.ToInt32(seconds), 1, "{0}");
        anon.Latitude = new GPSRational(h, m, s);
        anon.LatitudeRef = dec.Latitude >= decimal.Zero ? "N" : "S";
        DMS(Convert.ToDouble(dec.Longitude), out hours, out minutes, out seconds);
        var h2 = new Rational(Convert.ToInt32(hours), 1, "{0}");
        var m2 = new Rational(Convert.ToInt32(minutes), 1, "{0}");
        var s2 = new Rational(Convert.ToInt32(seconds), 1, "{0}");
        anon.Longitude = new GPSRational(h2, m2, s2);
        anon.LongitudeRef = dec.Longitude >= decimal.Zero ? "E" : "W";
        return anon;
    }

    /// <summary>
    /// Example: for 10.99999, the whole part is 10 and minutes are floor(59.9994) = 59. Seconds are
    /// round(59.964) = 60, which carries to 0 seconds and 60 minutes, and then to 11°0'0". The sign
    /// is dropped; callers take it from the input.
    /// </summary>
    internal static void DMS(double dec, out double hours, out double minutes, out double seconds)
    {
        var num = Math.Abs(dec);
        hours = Math.Floor(num);
        num -= hours;
        minutes = Math.Floor(num * 60.0);
        seconds = Math.Round(Convert.ToDouble(num * 3600.0 - minutes * 60.0));
        if (seconds >= 60.0)
        {
            minutes += 1.0;
            seconds -= 60.0;
        }

        if (minutes >= 60.0)
        {
            hours += 1.0;
            minutes -= 60.0;
        }
    }

    public GPSDecimal ToDecimal()
    {
        var num = Longitude.ToDouble();
        // Only "W" and "S" flip the sign. Any other reference, including null, leaves the value
        // positive.
        if (LongitudeRef == "W") num *= -1.0;
        var num2 = Latitude.ToDouble();
        if (LatitudeRef == "S") num2 *= -1.0;
        return new GPSDecimal
        {
            Latitude = Convert.ToDecimal(num2),
            Longitude = Convert.ToDecimal(num)
        };
    }

    public GPSDecimal ToDecimalTruncated()
    {
        var anon = ToDecimal();
        anon.Longitude = TruncateDecimal(anon.Longitude, 4);
        anon.Latitude = TruncateDecimal(anon.Latitude, 4);
        return anon;
    }

    /// <summary>
    /// Example with precision 4: 12.34567 becomes 12.3456, and -12.34567 becomes -12.3456, because
    /// Truncate rounds toward zero.
    /// </summary>
    public static decimal TruncateDecimal(decimal value, int precision)
    {
        var num = (decimal)Math.Pow(10.0, precision);
        return Math.Truncate(num * value) / num;
    }
}
