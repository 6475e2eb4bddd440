using System.Collections.Generic;

namespace uCommunication.Models
{
    /// <summary>
    /// The place suggestion service's answer (JSON): the suggested places under "items".
    /// </summary>
    public class GeoHereAutosuggestResponseDto
    {
        public List<GeoHerePlaceDto> items;
    }
}
