using ProtoBuf;
namespace uStorage.Legacy.uStorage1
{
    /// <summary>
    /// MetaData_IPTC
    /// </summary>
    /// <remarks>
    /// <para>The terms here traditonally repesent specific point of field "Subject" on which noted event, e.g. building, shop, shopping mall, company etc..
    /// In case this terms are precised by:
    /// 1. user in context of some occasion
    /// 2. human face recognition process
    /// 3. code specific analysis procesess e.g. geoapi arbitration
    /// then these terms should be aggreed by "ProposalsLevel" in case of termin, that is already set, should not be overwriten</para>
    /// </remarks>
    [ProtoContract]
    public class MetaData_IPTC
    {
        /// <summary>
        /// Each field is a free string; any of them may be null when the source gave nothing.
        /// </summary>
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

        /// <summary>
        /// Still read so older files keep their data, even though it is marked deprecated.
        /// </summary>
        [ProtoMember(6)]
        public string CountryCode; //deprecated, used to be a legacy format        
    }
}
