/*
 * Holds a coordinate pair in signed decimal degrees, where a negative latitude means south and a
 * negative longitude means west, and stores it with protobuf. It formats the pair either as
 * decimals with hemisphere letters or as degree-minute-second strings. The degree form reuses
 * MetaData_GPS.DMS, so it shares that method's rounding and carry rules. It also offers two
 * independent great-circle distance helpers.
 */
using System;
using ProtoBuf;

namespace GraphicProcessor;

[ProtoContract]
public struct GPSDecimal
{
    [ProtoMember(1)]
    public decimal Longitude;

    [ProtoMember(2)]
    public decimal Latitude;

    public bool Equals(GPSDecimal value)
    {
        return Longitude == value.Longitude && Latitude == value.Latitude;
    }

    /// <summary>
    /// A real point at exactly 0,0 also counts as empty, because it can't be told apart from an
    /// unset value.
    /// </summary>
    public bool Empty()
    {
        return Longitude == decimal.Zero && Latitude == decimal.Zero;
    }

    public override string ToString()
    {
        return ToString(this);
    }

    /// <summary>
    /// Hemisphere letters replace the sign: Latitude -33.5 with Longitude 151.2 gives "33.5S,
    /// 151.2E".
    /// </summary>
    public static string ToString(GPSDecimal gps)
    {
        var text = gps.Latitude < decimal.Zero
            ? (-gps.Latitude)
                .ToString("###.###############################") + "S"
            : gps.Latitude
                .ToString("###.###############################") + "N";
        var text2 = gps.Longitude < decimal.Zero
            ? (-gps.Longitude)
                .ToString("###.###############################") + "W"
            : gps.Longitude
                .ToString("###.###############################") + "E";
        return text + ", " + text2;
    }

    /// <summary>
    /// Example: latitude 48.8584 is split by DMS into 48, 51 and 30, and prints as 48°51'30"N.
    /// </summary>
    public static string ToStringDegree(GPSDecimal gps)
    {
        MetaData_GPS.DMS(Convert.ToDouble(gps.Latitude), out var hours, out var minutes, out var seconds);
        var text = $"{Convert.ToInt32(hours)}°{Convert.ToInt32(minutes)}'{Convert.ToInt32(seconds)}\"" +
                   (gps.Latitude >= decimal.Zero ? "N" : "S");
        MetaData_GPS.DMS(Convert.ToDouble(gps.Longitude), out hours, out minutes, out seconds);
        var text2 = $"{Convert.ToInt32(hours)}°{Convert.ToInt32(minutes)}'{Convert.ToInt32(seconds)}\"";
        text2 += gps.Longitude >= decimal.Zero ? "E" : "W";
        return text + ", " + text2;
    }

    /// <summary>
    /// Applies the haversine formula on a sphere of radius 6,376,500, so the result is in metres.
    /// Note that longitude comes before latitude in the arguments.
    /// </summary>
    public static double GetDistance(double longitude, double latitude, double otherLongitude, double otherLatitude)
    {
        var num = Math.PI / 180.0 * latitude;
        var num2 = Math.PI / 180.0 * longitude;
        var num3 = Math.PI / 180.0 * otherLatitude;
        var num4 = Math.PI / 180.0 * otherLongitude - num2;
        var num5 = Math.Pow(Math.Sin((num3 - num) / 2.0), 2.0) +
                   Math.Cos(num) * Math.Cos(num3) * Math.Pow(Math.Sin(num4 / 2.0), 2.0);
        return 6376500.0 * (2.0 * Math.Atan2(Math.Sqrt(num5), Math.Sqrt(1.0 - num5)));
    }

    /// <summary>
    /// Uses the spherical law of cosines. The central angle in degrees times 60 gives nautical
    /// miles, and times 1.1515 gives statute miles. A unit of 'K' converts to kilometres and 'N' to
    /// nautical miles; any other character leaves the result in miles.
    /// </summary>
    public static double distance(double lat1, double lon1, double lat2, double lon2, char unit)
    {
        // Identical points return 0 straight away, because their cosine sum can round to just
        // above 1, where Acos returns NaN.
        if (lat1 == lat2 && lon1 == lon2) return 0.0;
        var num = lon1 - lon2;
        var num2 = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) +
                   Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(num));
        num2 = Math.Acos(num2);
        num2 = rad2deg(num2);
        num2 = num2 * 60.0 * 1.1515;
        if (unit == 'K')
            num2 *= 1.609344;
        else if (unit == 'N') num2 *= 0.8684;
        return num2;
    }

    private static double deg2rad(double deg)
    {
        return deg * Math.PI / 180.0;
    }

    private static double rad2deg(double rad)
    {
        return rad / Math.PI * 180.0;
    }
}
