/*
 * The large choice of title text size: it holds TitleTextSize.Large as Value and shows
 * TR.Settings.Large as its text.
 */
using uCoreServices;

namespace uPhoto.Settings
{
    public class TitleSize_Large : TitleSize_Base
    {
        #region Public
        internal TitleSize_Large()
        {
            this.Value = TitleTextSize.Large;
        }
        public override string ToString()
        {
            return TR.Settings.Large;
        }
        #endregion
    }
}
