using ProtoBuf;

namespace uCommunication.Models
{
    /// <summary>
    /// A place as the place look-up service returns it (JSON), kept with a location in the library.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class GeoHerePlaceDto
    {
        [ProtoMember(1)]
        public string title { get; set; }
        [ProtoMember(2)]
        public string id;
        [ProtoMember(3)]
        public string resultType;
        [ProtoMember(4)]
        public GeoHerePlace_Address address;
        [ProtoMember(5)]
        public GeoHerePosition position;
        /// <summary>
        /// Suggestions only (not stored): the service's nearby-area text, and the id copied for
        /// callers by GeoApiClient.HereSuggestRequest.
        /// </summary>
        public string vicinity;
        public string Id;

        public string Address => address?.label;
    }

    [ProtoContract(SkipConstructor = true)]
    public class GeoHerePosition
    {
        [ProtoMember(1)]
        public decimal lat;
        [ProtoMember(2)]
        public decimal lng;
    }

    [ProtoContract(SkipConstructor = true)]
    public class GeoHerePlace_Address
    {
        [ProtoMember(1)]
        public string label;
        [ProtoMember(2)]
        public string countryCode;
        [ProtoMember(3)]
        public string countryName;
        [ProtoMember(4)]
        public string stateCode;
        [ProtoMember(5)]
        public string state;
        [ProtoMember(6)]
        public string countyCode;
        [ProtoMember(7)]
        public string county;
        [ProtoMember(8)]
        public string city;
        [ProtoMember(9)]
        public string postalCode;
        [ProtoMember(10)]
        public string district;
        [ProtoMember(11)]
        public string street;
        [ProtoMember(12)]
        public string houseNumber;
    }
}
