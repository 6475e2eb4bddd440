/*
 * The medium choice of title text size: it holds TitleTextSize.Medium as Value and shows
 * TR.Settings.Medium as its text.
 */
using uCoreServices;

namespace uPhoto.Settings
{
    public class TitleSize_Medium : TitleSize_Base
    {
        #region Public
        internal TitleSize_Medium()
        {
            this.Value = TitleTextSize.Medium;
        }
        public override string ToString()
        {
            return TR.Settings.Medium;
        }
        #endregion
    }
}
