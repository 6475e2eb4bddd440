namespace GraphicProcessor.Kernel
{
    /// <summary>Size steps of the decoded previews (GDI.Images); the smallest thumbnail is PreviewPow + 10.</summary>
    public static class ImagesDepot
    {
        public const int PreviewPow = 0;
    }
}
