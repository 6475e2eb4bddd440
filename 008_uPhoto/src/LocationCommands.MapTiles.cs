// The tile source of the location dialog's map (LocationEditForm): the same tile address the places
// map uses (MapTiles.GetUrl: the geo service's map for the current theme, null until it answers).
internal static partial class LocationCommands
{
	internal static string GetTileUrl()
	{
		return Calretec.UI.GeoMap.MapTiles.GetUrl();
	}
}
