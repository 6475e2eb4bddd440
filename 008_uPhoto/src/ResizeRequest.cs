/// <summary>
/// Bundles one photo resize job: target path, source items and form, JPEG options, plus aspect,
/// crop, preview and completion flags.
/// </summary>
internal sealed class ResizeRequest {
    internal string FilePath;
    internal bool KeepAspect;
    internal System.Collections.Generic.List<PictureRecord> ImageItems;
    internal ExportPhotosForm ImageSource;
    internal bool IsPreview;
    internal bool IsCropped;
    internal GraphicProcessor.JpegProcessor.JpegResizeOptions ResizeOptions;
    internal bool IsComplete;
}
