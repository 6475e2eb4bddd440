/// <summary>
/// Body of the geo service's token requests (GeoApiClient.HereToken): the machine in ThirdName and
/// the serial in FourthName, as in the coordinates query.
/// </summary>
internal sealed class HereTokenRequest : NamedBase
{
}
