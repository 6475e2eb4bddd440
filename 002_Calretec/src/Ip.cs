/// <summary>
/// Plain data holders with public fields and no methods or behavior of their own; nothing here
/// checks or fills them. ExtendedRecord inherits the six name strings of NamedBase and adds three
/// more, and LocalityInfo nests a LocalityInfo2 whose two arrays hold InformativeArea and
/// AdministrativeArea entries.
/// </summary>
internal sealed class AuthCredentials
{
    public string ApiToken;

    public string OAuthToken;
}

/// <summary>
/// Carries nine strings in all: the six inherited from NamedBase plus the three declared here.
/// </summary>
internal sealed class ExtendedRecord : NamedBase
{
    public string FirstExtra;

    public string SecondExtra;

    public string ThirdExtra;
}

/// <summary>
/// Must stay unsealed, since ExtendedRecord derives from it and a sealed class would not allow
/// that.
/// </summary>
internal class NamedBase
{
    public string FirstName;

    public string SecondName;

    public string ThirdName;

    public string FourthName;

    public string FifthName;

    public string SixthName;
}
internal sealed class AdministrativeArea
{
    public int order;

    public int adminLevel;

    public string name;

    public string description;

    public string isoName;

    public string isoCode;

    public string wikidataId;

    public int geonameId;
}
internal sealed class LocalityInfo
{
    public double latitude;

    public double longitude;

    public string plusCode;

    public string localityLanguageRequested;

    public string continent;

    public string continentCode;

    public string countryName;

    public string countryCode;

    public string principalSubdivision;

    public string principalSubdivisionCode;

    public string city;

    public string locality;

    public string postcode;

    /// <summary>
    /// Nothing here creates this object, so it may be null; readers reach the informative and
    /// administrative area arrays through it.
    /// </summary>
    public LocalityInfo2 localityInfo;
}
internal sealed class LocalityInfo2
{
    public InformativeArea[] informative;

    public AdministrativeArea[] administrative;
}

internal sealed class InformativeArea
{
    public int order;

    public string name;

    public string description;

    public string isoCode;

    public string wikidataId;

    public int geonameId;
}

internal sealed class BoundsHolder
{
    /// <summary>
    /// Holds one range of two decimals; nothing here checks that Minimum does not exceed Maximum.
    /// </summary>
    public Bounds2 Bounds;
}

internal sealed class Bounds2
{
    public decimal Minimum;

    public decimal Maximum;
}
internal sealed class FileStats
{
    public int FileCount;

    public long TotalSize;
}
internal sealed class Summary
{
    public int Code;

    public decimal Amount;

    public decimal Rate;

    public decimal Total;

    public decimal Balance;

    public decimal Adjustment;

    public string Label;

    public string Note;
}

internal sealed class FlagRecord
{
    public int Version;

    public byte Mode;

    public bool Enabled;
}
