/*
 * Stores one geocoding record as protobuf fields 1 to 11. It holds IPTC place names, a decimal GPS
 * position and the GeoDataSource behind each, and forward and reverse GeoApiResult values. It also
 * keeps response ids, a language code, and a place id with its place details. Because
 * SkipConstructor is set, reading leaves any field absent from the data at its default.
 */
using GraphicProcessor;
using ProtoBuf;
using uStorage.Data;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract(SkipConstructor = true)]
    public class Location : DbBase
    {
        [ProtoMember(1)]
        public MetaData_IPTC IPTC;

        /// <summary>
        /// ProtectedResponseId
        /// </summary>
        [ProtoMember(2)]
        public int ApiResponseId;

        [ProtoMember(3)]
        public int HereResponseId;

        /// <summary>
        /// RequestedLangauge
        /// </summary>
        [ProtoMember(4)]
        public string LangCode;

        [ProtoMember(5)]
        public GPSDecimal GPS;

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
