/*
 * Base of the smart album condition arguments, holding one string Value. The ProtoInclude tags 100
 * to 121 let protobuf-net write and restore each of the twenty-two listed subclasses through a
 * BaseValue reference, so a condition's argument1 keeps its concrete type. These tag numbers
 * belong to the stored format, so reusing or renumbering one breaks reading of saved data.
 */
using System;
using ProtoBuf;

namespace uStorage.Data.SmartAlbumValues
{
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(AnyValue))]
    [ProtoInclude(101, typeof(KeywordNoneValue))]
    [ProtoInclude(102, typeof(FaceUnnamedValue))]
    [ProtoInclude(103, typeof(FaceValue))]
    [ProtoInclude(104, typeof(PhotoFlaggedValue))]
    [ProtoInclude(105, typeof(PhotoGPSTaggedValue))]
    [ProtoInclude(106, typeof(PhotoFavoritedValue))]
    [ProtoInclude(107, typeof(PhotoDuplicatedValue))]
    [ProtoInclude(108, typeof(PhotoMovieValue))]
    [ProtoInclude(109, typeof(CameraValue))]
    [ProtoInclude(110, typeof(LensValue))]
    [ProtoInclude(111, typeof(FlashValue))]
    [ProtoInclude(112, typeof(DateValue))]
    [ProtoInclude(113, typeof(DateRangeValue))]
    [ProtoInclude(114, typeof(DateIsInTheLastValue))]
    [ProtoInclude(115, typeof(DistanceMeasureValue))]
    [ProtoInclude(116, typeof(FileFormatValue))]
    [ProtoInclude(117, typeof(ShareTargetValue))]
    [ProtoInclude(118, typeof(MediaTypeValue))]
    [ProtoInclude(119, typeof(RatingValue))]
    [ProtoInclude(120, typeof(NumericValue))]
    [ProtoInclude(121, typeof(PhotoEditedValue))]
    public class BaseValue
    {
        [ProtoMember(1)] public string Value;

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Equal when the other value is non-null and has the same Value string; the runtime type
        /// is not compared, so two different subclasses with equal Value match here unless an
        /// override checks more.
        /// </summary>
        public virtual bool IsEqual(BaseValue x)
        {
            return x != null && Value == x.Value;
        }
    }
}
