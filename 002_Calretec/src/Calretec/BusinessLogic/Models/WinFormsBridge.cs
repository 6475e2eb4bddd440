using System.Resources;

namespace Calretec.BusinessLogic.Models
{
    /// <summary>
    /// WinForms-только ресурсные свойства, сгруппированные в BusinessLogic.
    /// </summary>
    public static class WinFormsBridge
    {
        /// <summary>
        /// These static fields start null and must be assigned before any lookup.
        /// </summary>
        public static ResourceManager resx_Icons_2;
        public static ResourceManager resx_Icons_3;
        public static ResourceManager resxContextItems;
    }
}
