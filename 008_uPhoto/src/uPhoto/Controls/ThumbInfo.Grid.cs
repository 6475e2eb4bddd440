using System.Drawing;
using GLGDIPlus;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using Windows.Graphics.Imaging;

namespace uPhoto.Controls
{
    // Members of the thumbnail that the thumbnail grid (ThumbViewGL) reads.
    public partial class ThumbInfo
    {
        /// <summary>Width of the thumbnail's texture.</summary>
        public int Width => TextureBoundRectangle.Width;

        /// <summary>Height of the thumbnail's texture.</summary>
        public int Height => TextureBoundRectangle.Height;

        /// <summary>The thumbnail's face (or other confirmable object) is user-confirmed.</summary>
        public bool Confirmed => DBObject is IConfirmedObject confirmable && confirmable.GetConfirmState().Item2 == ThumbConfirmation.Confirmed;

        /// <summary>Shows a new image: the old GPU image is freed and the texture bounds follow the new one.</summary>
        public void ChangeGLImage(Image image)
        {
            ChangeGLImage(new GLImage((Bitmap)image, true, false));
        }

        /// <summary>Shows a new image decoded to a software bitmap.</summary>
        public void ChangeGLImage(SoftwareBitmap bitmap)
        {
            ChangeGLImage(new GLImage(bitmap));
        }

        private void ChangeGLImage(GLImage image)
        {
            GLImage old = glImage;
            glImage = image;
            TextureBoundRectangle = new Rectangle(0, 0, image.Width, image.Height);
            if (old != null && old != image)
            {
                old.Free();
            }
        }
    }
}
