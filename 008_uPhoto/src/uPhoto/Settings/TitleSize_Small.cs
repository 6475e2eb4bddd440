/*
 * A title size option set to Small, with its translated label returned by ToString.
 */
using uCoreServices;

namespace uPhoto.Settings
{
    public class TitleSize_Small : TitleSize_Base
    {
        #region Public
        internal TitleSize_Small()
        {
            this.Value = TitleTextSize.Small;
        }
        public override string ToString()
        {
            return TR.Settings.Small;
        }
        #endregion
    }
}
