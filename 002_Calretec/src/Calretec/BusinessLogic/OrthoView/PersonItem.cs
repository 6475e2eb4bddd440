/*
 * Mutable holder for a selectable list entry: a name, a display bitmap, an image URL and an
 * arbitrary person object, each read and written through a plain property with no change
 * notification.
 */
using Microsoft.UI.Xaml.Media.Imaging;

namespace Calretec.BusinessLogic.OrthoView
{
    public class PersonItem
    {
        private bool                mIsSelected;
        private string              mName;
        private BitmapSource        mImage;
        /// <summary>
        /// This is typed as object, so callers must cast it back themselves.
        /// </summary>
        private object              mPerson;
        private string              mImageUrl;

        public bool IsSelected
        {
            get { return mIsSelected; }
            set { mIsSelected = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public BitmapSource Image
        {
            get { return mImage; }
            set { mImage = value; }
        }

        public object Person
        {
            get { return mPerson; }
            set { mPerson = value; }
        }
        public string ImageUrl
        {
            get { return mImageUrl; }
            set { mImageUrl = value; }
        }
    }
}
