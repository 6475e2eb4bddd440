/*
 * Stored place record. It joins IPTC location metadata and GPS coordinates to the results of
 * forward and reverse geocoding, HERE place data and a language code.
 */
using GraphicProcessor;
using ProtoBuf;
using uCommunication.Models;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class Location : DbBase
    {
        [ProtoMember(1)]
        public MetaData_IPTC IPTC;
        [ProtoMember(2)]
        public int ApiResponseId;
        [ProtoMember(3)]
        public int HereResponseId;
        [ProtoMember(4)]
        public string LangCode;
        [ProtoMember(5)]
        public GPSDecimal GPS;
        /// <summary>
        /// Each of the two data blocks keeps its own source, so the IPTC text and the coordinates
        /// can come from different origins.
        /// </summary>
        [ProtoMember(6)]
        public GeoDataSource IPTCSource;
        [ProtoMember(7)]
        public GeoDataSource GPSSource;
        [ProtoMember(8)]
        public GeoApiResult ForwardResult;
        [ProtoMember(9)]
        public GeoApiResult ReverseResult;
        [ProtoMember(10)]
        public string HerePlaceId;
        [ProtoMember(11)]
        public GeoHerePlaceDto HerePlace;
    }
}
