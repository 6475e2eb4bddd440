namespace Calretec.BusinessLogic.OrthoView
{
    /// <summary>
    /// One explicit phase of a photo's journey through the viewer.
    /// </summary>
    public enum OrthoPhase
    {
        /// <summary>
        /// Error lies outside the forward sequence from Decoding to Ready, so code that compares
        /// phases by value must treat it apart.
        /// </summary>
        None,
        Decoding,
        Decoded,
        Texturing,
        Ready,
        Error
    }

    /// <summary>
    /// Why a photo does not line up with the aspect of the viewport.
    /// </summary>
    public enum OrthoScaleMode
    {
        None,

        /// <summary>Photo and viewport have the same aspect.</summary>
        Normal,

        ScaleUpThumbnail,

        /// <summary>
        /// The full-size file is absent or damaged.
        /// </summary>
        FileAbsentOrDamaged
    }

    /// <summary>
    /// NoError is the zero value, so an unset field reports no error.
    /// </summary>
    public enum FileError
    {
        NoError,
        FileIsAbsent,
        FileIsCorrupted
    }
}
