/*
 * Holds a location text block (sub-location, city, province/state, country, language and country
 * codes) and stores it with protobuf. Its helpers build a full joined label, a short label and an
 * emptiness check. Only the four place names take part in any of them.
 */
using System;
using System.Text;
using ProtoBuf;

namespace GraphicProcessor;

[ProtoContract]
public sealed class MetaData_IPTC
{
    [ProtoMember(1)]
    public string City;

    [ProtoMember(2)]
    public string ProvinceState;

    [ProtoMember(3)]
    public string Country;

    [ProtoMember(4)]
    public string SubLocation;

    [ProtoMember(5)]
    public string LangCode;

    [ProtoMember(6)]
    public string CountryCode;

    /// <summary>
    /// Joins the non-empty parts with ", " in the order SubLocation, City, ProvinceState, Country.
    /// For example, City "Paris" with Country "France" gives "Paris, France".
    /// </summary>
    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        if (!string.IsNullOrEmpty(SubLocation)) stringBuilder.Append(SubLocation);
        if (!string.IsNullOrEmpty(City))
        {
            if (stringBuilder.Length > 0)
                stringBuilder.Append(", ").Append(City);
            else
                stringBuilder.Append(City);
        }

        if (!string.IsNullOrEmpty(ProvinceState))
        {
            if (stringBuilder.Length > 0)
                stringBuilder.Append(", ").Append(ProvinceState);
            else
                stringBuilder.Append(ProvinceState);
        }

        if (!string.IsNullOrEmpty(Country))
        {
            if (stringBuilder.Length > 0)
                stringBuilder.Append(", ").Append(Country);
            else
                stringBuilder.Append(Country);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// LangCode and CountryCode don't count toward emptiness.
    /// </summary>
    public bool IsEmpty()
    {
        return string.IsNullOrEmpty(SubLocation) && string.IsNullOrEmpty(City) &&
               string.IsNullOrEmpty(ProvinceState) && string.IsNullOrEmpty(Country);
    }

    /// <summary>
    /// City wins, then SubLocation. The trims remove the stray separator: an empty ProvinceState
    /// with "France" gives ", France", which becomes "France". "Bavaria" with an empty Country
    /// gives "Bavaria, ", which becomes "Bavaria". Both empty gives "".
    /// </summary>
    public string ToShortString()
    {
        if (!string.IsNullOrEmpty(City)) return City;
        if (!string.IsNullOrEmpty(SubLocation)) return SubLocation;
        return (ProvinceState + ", " + Country).Trim(',').Trim().Trim(',');
    }
}
