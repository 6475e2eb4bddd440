namespace Calretec.ViewModels
{
    /// <summary>
    /// Switches for how a thumbnail or photo view draws its content.
    /// </summary>
    public sealed class DrawFlags
    {
        /// <summary>Face rectangles are drawn over the photos.</summary>
        public bool ShowFaces;

        /// <summary>Face thumbnails can be selected to confirm or rename.</summary>
        public bool FacesSelection;

        /// <summary>Face thumbnails show the whole photo instead of the face crop.</summary>
        public bool Faces_ShowFullPhotos;

        /// <summary>Thumbnails are cropped to squares.</summary>
        public bool SquareMode;
    }
}
