/*
 * Stored face record, plus a helper that turns a face's source into display text. Each face keeps
 * its geometry, quality scores and detection flags as protobuf members 1-18, and carries FileId
 * and PersonId links. Its thumbnail path is built from its object id.
 */
using GraphicProcessor;
using ProtoBuf;
using uCommunication.Models;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

namespace uStorage.Data
{
    public static class FaceSourceExtensions
    {
        /// <summary>
        /// Returns the localized label for Xmp, Detector or Manual, and an empty string for any
        /// other value.
        /// </summary>
        public static string Description(this FaceSource source)
        {
            return source switch
            {
                FaceSource.Xmp => uPhoto.TR.Faces.Source_Xmp,
                FaceSource.Detector => uPhoto.TR.Faces.Source_Detector,
                FaceSource.Manual => uPhoto.TR.Faces.Source_Manual,
                _ => string.Empty,
            };
        }
    }

    [ProtoContract(SkipConstructor = true)]
    public sealed class Face : DbBase, IThumbObject
    {
        [ProtoMember(1)]
        public FaceOrigin Origin { get; set; }
        [ProtoMember(2)]
        public int Emotion { get; set; }
        [ProtoMember(3)]
        public float X { get; set; }
        [ProtoMember(4)]
        public float Y { get; set; }
        [ProtoMember(5)]
        public float W { get; set; }
        [ProtoMember(6)]
        public float H { get; set; }
        [ProtoMember(7)]
        public FaceState State;
        [ProtoMember(8)]
        public bool DnnRecognized { get; set; }
        [ProtoMember(9)]
        public FaceType FaceType { get; set; }
        [ProtoMember(10)]
        public int iOSFaceId;
        [ProtoMember(11)]
        public float[] Points5;
        [ProtoMember(12)]
        public bool ManuallyAdded { get; set; }
        [ProtoMember(13)]
        public int FileId;
        /// <summary>
        /// A value of 0 means the face belongs to no person, and the Person(Face) constructor
        /// requires that.
        /// </summary>
        [ProtoMember(14)]
        public int PersonId;
        [ProtoMember(15)]
        public float Confidence { get; set; }
        // Slot 16: Source
        //    Values: Xmp, Detector, Manual
        [ProtoMember(16)]
        public FaceSource Source { get; set; }
        [ProtoMember(17)]
        public float Sharpness { get; set; }
        [ProtoMember(18)]
        public int PixelArea { get; set; }
        /// <summary>
        /// Not a ProtoMember, so this state lives only in memory and is back to its default after
        /// loading.
        /// </summary>
        public DataState state;
        public string GetName() => "";
        public SpecialEffect GetEffectType() => SpecialEffect.Face;
        public string GetDescription() => "";
        /// <summary>
        /// The thumbnail file is named by object id; for example, ObjID 17 gives 17.jpg inside
        /// ThumbnailsEngine.PathFaces.
        /// </summary>
        public string ThumbnailUrl => System.IO.Path.Combine(ThumbnailsEngine.PathFaces, $"{ObjID}.jpg");
        /// <summary>
        /// The same MinValue for every face, so sorting by this date gives no order among faces.
        /// </summary>
        public System.DateTime SortDate => System.DateTime.MinValue;
    }
}
