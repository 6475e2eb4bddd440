using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    /// <summary>
    /// Contains data needed by SmartAlbumConditions
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class BaseValue
    {
        /// <summary>
        /// The only stored member. The subclasses add none, so they differ by type alone.
        /// </summary>
        [ProtoMember(1)]
        public string Value;
    }

    /// <summary>
    /// Defines a value that is an ANY value of the attribute this operation is applying to
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class AnyValue : BaseValue
    {
        public AnyValue()
        { }
    }

    /// <summary>
    /// Defines a value that is a 'none' value for an attribute in a Smart Album
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class KeywordNoneValue : BaseValue
    {
        public KeywordNoneValue()
        { }
    }

    /// <summary>
    /// Defines a value that is an 'unnamed' face
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class FaceUnnamedValue : BaseValue
    {
        public FaceUnnamedValue()
        { }
    }

    /// <summary>
    /// Defines a better face
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class FaceValue : BaseValue
    {
        public FaceValue()
        { }
    }

    /// <summary>
    /// Defines a value that is a 'flagged' value
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class PhotoFlaggedValue : BaseValue
    {
        public PhotoFlaggedValue()
        { }
    }

    /// <summary>
    /// Marker type like the others: no members, the type alone says what the condition tests.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class PhotoGPSTaggedValue : BaseValue
    {
        public PhotoGPSTaggedValue()
        { }
    }

    /// <summary>
    /// Marker type; it carries no data beyond the inherited Value.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class PhotoFavoritedValue : BaseValue
    {
        public PhotoFavoritedValue()
        { }
    }

    /// <summary>
    /// Defines a value that is a 'duplicated'
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class PhotoDuplicatedValue : BaseValue
    {
        public PhotoDuplicatedValue()
        { }
    }

    /// <summary>
    /// Defines a value that is a 'Movie' value
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class PhotoMovieValue : BaseValue
    {
        public PhotoMovieValue()
        { }
    }

    /// <summary>
    /// Defines a value that is a 'Edited' value
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class PhotoEditedValue : BaseValue
    {
        public PhotoEditedValue()
        { }
    }

    /// <summary>
    /// Defines a value that is a Camera make and model
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class CameraValue : BaseValue
    {
        public CameraValue()
        { }
    }

    /// <summary>
    /// Defines a value that is a Lens model
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class LensValue : BaseValue
    {
        public LensValue()
        { }
    }
}
