using System;
using System.Threading.Tasks;
using uCoreServices.Logger;

namespace Calretec.UI.ApplicationInitializer
{
    public partial class ApplicationInitializer
    {
        /// <summary>
        /// Runs once the library has loaded: the machine and installation identity are written to
        /// the settings (SaveMachineIdentity). A failure is logged, not shown.
        /// </summary>
        internal static Task LibValidation()
        {
            return Task.Run(() =>
            {
                try
                {
                    SaveMachineIdentity();
                }
                catch (Exception ex)
                {
                    Logger.Append(ex.ToString());
                }
            });
        }
    }
}
