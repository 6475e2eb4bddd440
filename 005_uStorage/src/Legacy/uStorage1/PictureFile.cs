/*
 * Records one imported photo, and through ProtoInclude tag 100 also its VideoFile subtype. It
 * holds paths, format, thumbnail position, a hash string, general metadata, face-processing state
 * and date, a favorite flag and a location id, as protobuf fields 1 to 22. FacesFailedToProcess
 * has no ProtoMember, so it is never stored. Because the constructor is skipped on reading, it
 * then holds false.
 */
using uCoreServices.Enumerations;
using Microsoft.Win32;
using ProtoBuf;
using System;
using System.Security.Cryptography;
using uStorage.Legacy.uStorage1.Reading;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(VideoFile))]
    public class PictureFile : DbPhysical
    {
        [ProtoMember(1)]
        public int ID;

        [ProtoMember(2)]
        public DateTime AddedDate;

        [ProtoMember(3)]
        public TypeOfPath FileType;

        /// <summary>
        /// FirstPath appears twice: inline under field 4 and, marked deprecated, under field 20
        /// with LegacyReference, so stored data may fill either one.
        /// </summary>
        [ProtoMember(4)]
        public FirstPath _fileFirstPath_;

        [ProtoMember(5)]
        public string FileSecondPath; //Edited files

        [ProtoMember(6)]
        public BinaryFormat FileFormat;

        [ProtoMember(7)]
        public int ThumbnailOffset;

        [ProtoMember(8)]
        public int ThumbnailLength;

        [ProtoMember(9)]
        public string MD5Code;

        [ProtoMember(10)]
        public bool tagged;

        /// <summary>
        /// The only property among these members; protobuf-net handles it under number 11 just like
        /// the fields.
        /// </summary>
        [ProtoMember(11)]
        public MetaData_GeneralItem MetaDataArray { get; set; }

        [ProtoMember(12)]
        public DateTime LastWriteTimeOfFile;

        [ProtoMember(13)]
        public DateTime CreationTimeOfFile; //Actually, this is unused

        [ProtoMember(14)]
        public bool SidecarXMPPresent;

        [ProtoMember(15)]
        public bool EditedInternally;

        [ProtoMember(16)]
        public string EditedOriginalFile;

        [ProtoMember(17)]
        public DateTime XMPSidecarLastWriteTime; //Used to find: Is this file synchronized?

        [ProtoMember(18)]
        public uCoreServices.Enumerations.FaceRecognitionState FacesState;

        [ProtoMember(19)]
        public DateTime FacesProcessingDate; //this property is copied for editedresults

        /// <summary>
        /// New files are not auto integrited, last time was
        /// </summary>
        public bool FacesFailedToProcess = false;

        [ProtoMember(20), LegacyReference]
        public FirstPath fileFirstPath; //deprecated

        [ProtoMember(21)]
        public bool favorite;

        [ProtoMember(22)]
        public int LocationId;
    }
}
