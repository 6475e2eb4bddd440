using uPhoto.Controls;
using uStorage.Data;

namespace Calretec.BusinessLogic.OrthoView
{
    /// <summary>
    /// LeftMiddle and RightMiddle are side handles, and the other four are corners of the face
    /// rectangle.
    /// </summary>
    public enum AnchorPoint
    {
        None,
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
        LeftMiddle,
        RightMiddle
    }

    /// <summary>
    /// Result of hit testing, usually on mouse move. Zero if there is nothing underneath point
    /// </summary>
    public class OrthoHitInfo
    {
        public bool OnViewport;
        public bool OnStripe;
        public bool OnScrollBar;
        public ThumbInfo HoveredFrame;
        public bool OnLeftButton;
        public bool OnRightButton;
        public bool OnImage;
        public bool OnExitFullscreenButton;

        // Face rectangle of hovered photo
        public GLRect Face;
        /// <summary>
        /// Shows which handle of Face is under the point; it is None when no handle is hit.
        /// </summary>
        public AnchorPoint FaceAnchor;
        public GLRect HoveredFaceTag;
        public bool HoveredFaceYes;
        public bool HoveredFaceNo;

    } // the end of the class
}
