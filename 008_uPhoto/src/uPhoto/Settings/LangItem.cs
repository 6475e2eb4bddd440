/*
 * Pairs a language code with a name; ToString returns the name for display.
 */
namespace uPhoto.Settings
{
    public class LangItem
    {
        #region Public
        public string code;
        public string name;

        public override string ToString()
        {
            return this.name;
        }
        #endregion
    }
}
