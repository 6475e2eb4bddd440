/*
 * Holds GPS coordinates as EXIF-style rationals, with the latitude and longitude references kept
 * as strings and the altitude reference as an int.
 */
using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class MetaData_GPS
    {
        [ProtoMember(1)]
        public GPSRational Latitude;

        [ProtoMember(2)]
        public GPSRational Longitude;

        [ProtoMember(3)]
        public URational Altitude;

        [ProtoMember(4)]
        public string LatitudeRef;

        [ProtoMember(5)]
        public string LongitudeRef;

        [ProtoMember(6)]
        public int AltitudeRef;
    }
}
