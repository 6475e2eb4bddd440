/*
 * Unsigned counterpart of Rational, keeping a 32-bit unsigned numerator and denominator plus a
 * string.Format pattern. It is filled from 8 raw bytes, from a packed ulong or from two uints.
 * With SkipConstructor set, deserialized instances keep only the stored fields.
 */
using System;
using ProtoBuf;

namespace GraphicProcessor.Exif;

[ProtoContract(SkipConstructor = true)]
public sealed class URational : ExifRational
{
    [ProtoMember(1)]
    public uint _num;

    [ProtoMember(2)]
    public uint _denom;

    [ProtoMember(3)]
    public string _format;

    public URational()
    {
    }

    public URational(byte[] bytes, string format = "{0}")
    {
        var dst = new byte[4];
        var dst2 = new byte[4];
        Array.Copy(bytes, 0, dst, 0, 4);
        Array.Copy(bytes, 4, dst2, 0, 4);
        _num = BitConverter.ToUInt32(dst, 0);
        _denom = BitConverter.ToUInt32(dst2, 0);
        _format = format;
    }

    /// <summary>
    /// On a little-endian machine the low 32 bits of the value become the numerator and the high 32
    /// bits the denominator.
    /// </summary>
    public URational(ulong value, string format = "{0}")
    {
        var array = BitConverter.GetBytes(value);
        var dst = new byte[4];
        var dst2 = new byte[4];
        Array.Copy(array, 0, dst, 0, 4);
        Array.Copy(array, 4, dst2, 0, 4);
        _num = BitConverter.ToUInt32(dst, 0);
        _denom = BitConverter.ToUInt32(dst2, 0);
        _format = format;
    }

    public URational(uint numerator, uint denominator, string format = "{0}")
    {
        _num = numerator;
        _denom = denominator;
        _format = format;
    }

    /// <summary>
    /// A zero denominator returns 0.0 rather than infinity. Any other result is rounded to eight
    /// decimal places.
    /// </summary>
    public double ToDouble()
    {
        if (_denom != 0u) return Math.Round(Convert.ToDouble(_num) / Convert.ToDouble(_denom), 8);
        return 0.0;
    }

    public decimal Value()
    {
        if (_denom != 0u) return Convert.ToDecimal(_num / (double)_denom);
        return decimal.Zero;
    }

    public override string ToString()
    {
        return ToString("/");
    }

    /// <summary>
    /// Example: 10/100 prints as "1/10", and 28/10 prints as the decimal 2.8 passed through
    /// _format. Anything else prints as numerator, separator, denominator.
    /// </summary>
    public string ToString(string separator)
    {
        if (_num < _denom)
            if (_num == 10u)
                return string.Format(_format,
                    _num / 10u + separator + _denom / 10u);
        if (_num > _denom)
            if (_denom == 10u)
                return string.Format(_format, (decimal)(_num / 10.0));
        return string.Format(_format, _num + separator + _denom);
    }
}
