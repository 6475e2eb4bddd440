namespace Calretec.UI.Keywords
{
    /// <summary>
    /// Map addresses used by the IPTC location dialog (frmIPTCLocation).
    /// </summary>
    internal static class Link
    {
        /// <summary>The OpenStreetMap tile address template ({z}/{x}/{y}) that TileSource.Parse reads.</summary>
        internal const string OpenStreetMapBase = "https://tile.openstreetmap.org/{z}/{x}/{y}.png";
    }
}
