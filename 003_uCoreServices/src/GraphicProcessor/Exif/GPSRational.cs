using System;
using ProtoBuf;

namespace GraphicProcessor.Exif;

[ProtoContract(SkipConstructor = true)]
public sealed class GPSRational
{
    [ProtoMember(1)]
    public Rational _hours;

    [ProtoMember(2)]
    public Rational _minutes;

    [ProtoMember(3)]
    public Rational _seconds;

    public GPSRational()
    {
        _hours = new Rational(0L, "{0}");
        _minutes = new Rational(0L, "{0}");
        _seconds = new Rational(0L, "{0}");
    }

    /// <summary>
    /// Expects at least 24 bytes: three consecutive 8-byte rationals, each split into numerator and
    /// denominator by Rational(byte[]).
    /// </summary>
    public GPSRational(byte[] bytes)
    {
        var dst = new byte[8];
        var dst2 = new byte[8];
        var dst3 = new byte[8];
        Array.Copy(bytes, 0, dst, 0, 8);
        Array.Copy(bytes, 8, dst2, 0, 8);
        Array.Copy(bytes, 16, dst3, 0, 8);
        _hours = new Rational(dst, "{0}");
        _minutes = new Rational(dst2, "{0}");
        _seconds = new Rational(dst3, "{0}");
    }

    /// <summary>
    /// Each long carries one packed rational, unpacked as Rational(long) does it, so the array
    /// needs at least three entries.
    /// </summary>
    public GPSRational(long[] bytes)
    {
        _hours = new Rational(bytes[0], "{0}");
        _minutes = new Rational(bytes[1], "{0}");
        _seconds = new Rational(bytes[2], "{0}");
    }

    public GPSRational(Rational h, Rational m, Rational s)
    {
        _hours = h;
        _minutes = m;
        _seconds = s;
    }

    public Rational Hours
    {
        get => _hours;
        set => _hours = value;
    }

    public Rational Minutes
    {
        get => _minutes;
        set => _minutes = value;
    }

    public Rational Seconds
    {
        get => _seconds;
        set => _seconds = value;
    }

    public override string ToString()
    {
        var es = "{0}";
        return _hours.ToDouble() + es + _minutes.ToDouble() + "/" + _seconds.ToDouble() + '"';
    }

    public string ToString(string separator)
    {
        return (_hours != null ? _hours.ToDouble() : 0.0) + separator
                                                           + (_minutes != null ? _minutes.ToDouble() : 0.0) +
                                                           separator
                                                           + (_seconds != null ? _seconds.ToDouble() : 0.0);
    }

    /// <summary>
    /// Example: parts 40/1, 26/1 and 46/1 give 40 + 0.433333 + 0.012778, which is rounded to six
    /// places as 40.446111.
    /// </summary>
    public double ToDouble()
    {
        return Math.Round((_hours != null ? _hours.ToDouble() : 0.0) + (_minutes != null ? _minutes.ToDouble() / 60.0 : 0.0) +
                          (_seconds != null ? _seconds.ToDouble() / 3600.0 : 0.0), 6);
    }
}
