namespace uPhoto.Controls
{
    /// <summary>
    /// None is the zero value and means no selection or rename is in progress.
    /// </summary>
    public enum ThumbViewMode
    {
        None,
        ReplacingSelection,
        AddingSelection,
        InvertingSelection,
        DragingSelection,
        Renaming,
        ReadOnly,
        Slideshow,
        StudyFaceMode,
        Cleared,
        Manual,
        Faces,
        Selection,
        FaceTransferring
    }

    /// <summary>
    /// Pipeline stages for thumbnail texture lifecycle tracking.
    /// 
    /// None       - initial state, thumbnail not yet processed
    /// Decoding   - thumbnail is being decoded
    /// Decoded    - thumbnail decoded on CPU, waiting for GPU texture upload
    /// Texturing  - pixels are being uploaded to GPU
    /// Textured   - texture uploaded
    /// Ready      - safe to render, thumbnail can be used as a texture source
    /// </summary>
    public enum ThumbnailStage { None, Decoding, Decoded, Texturing, Textured, Ready }

} // the end of the namespace
