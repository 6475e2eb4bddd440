/*
 * Holds EXIF capture settings for a picture as protobuf fields 1 to 9. Stored data identifies each
 * value by its number, not by its field name, so renumbering a member stops existing data from
 * reading into it.
 */
using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class MetaData_EXIF
    {
        [ProtoMember(1)]
        public int CustomRendered;

        [ProtoMember(2)]
        public string CameraMake;

        [ProtoMember(3)]
        public string LensModel; //duplicates information from LensSpecification

        [ProtoMember(4)]
        public decimal Aperture;

        [ProtoMember(5)]
        public int Flash;

        /// <summary>
        /// 135 format eqivalent
        /// </summary>
        [ProtoMember(6)]
        public decimal FocalLength;

        [ProtoMember(7)]
        public decimal ShutterSpeed;

        [ProtoMember(8)]
        public int ISO;

        [ProtoMember(9)]
        public string SoftwareUsed;
    }
}
