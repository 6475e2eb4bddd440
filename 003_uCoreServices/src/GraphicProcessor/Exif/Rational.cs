using System;
using ProtoBuf;

namespace GraphicProcessor.Exif;

[ProtoContract(SkipConstructor = true)]
public sealed class Rational : ExifRational
{
    [ProtoMember(1)]
    public int _num;

    [ProtoMember(2)]
    public int _denom;

    [ProtoMember(3)]
    public string _format;

    public Rational()
    {
    }

    /// <summary>
    /// Reads the numerator from bytes 0–3 and the denominator from bytes 4–7, in the machine's byte
    /// order.
    /// </summary>
    public Rational(byte[] bytes, string format = "{0}")
    {
        var dst = new byte[4];
        var dst2 = new byte[4];
        Array.Copy(bytes, 0, dst, 0, 4);
        Array.Copy(bytes, 4, dst2, 0, 4);
        _num = BitConverter.ToInt32(dst, 0);
        _denom = BitConverter.ToInt32(dst2, 0);
        _format = format;
    }

    /// <summary>
    /// On a little-endian machine the low 32 bits become the numerator and the high 32 bits the
    /// denominator, so (1L &lt;&lt; 32) | 3 yields 3/1. ToLong packs the two halves back in the
    /// same layout.
    /// </summary>
    public Rational(long value, string format = "{0}")
    {
        var array = BitConverter.GetBytes(value);
        var dst = new byte[4];
        var dst2 = new byte[4];
        Array.Copy(array, 0, dst, 0, 4);
        Array.Copy(array, 4, dst2, 0, 4);
        _num = BitConverter.ToInt32(dst, 0);
        _denom = BitConverter.ToInt32(dst2, 0);
        _format = format;
    }

    public Rational(int numerator, int denominator, string format = "{0}")
    {
        _num = numerator;
        _denom = denominator;
        _format = format;
    }

    public double ToDouble()
    {
        if (_denom != 0) return Math.Round(Convert.ToDouble(_num) / Convert.ToDouble(_denom), 8);
        return 0.0;
    }

    public decimal Value()
    {
        if (_denom != 0) return Convert.ToDecimal(_num / (double)_denom);
        return decimal.Zero;
    }

    /// <summary>
    /// There are two special cases: 10/100 prints as "1/10", and 50/10 prints as "5" through
    /// integer division. Any other fraction prints as numerator, separator, denominator, for
    /// example "3/1".
    /// </summary>
    public string ToString(string separator)
    {
        if (_num < _denom)
            if (_num == 10)
                return string.Format(_format, _num / 10 + separator + _denom / 10);
        if (_num > _denom)
            if (_denom == 10)
                return string.Format(_format, _num / 10);
        return string.Format(_format, _num + separator + _denom);
    }

    public override string ToString()
    {
        return ToString("/");
    }

    public ulong ToLong()
    {
        // Casting the numerator through uint first stops a negative numerator from sign-extending
        // into the denominator's high bits.
        return ((ulong)_denom << 32 | (ulong)(uint)_num);
    }
}
