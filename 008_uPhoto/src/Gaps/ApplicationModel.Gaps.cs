using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calretec.BusinessLogic.Windows.State;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices.Logger;
using uPhoto;
using static uCoreServices.Settings;

namespace Calretec.Models
{
    public partial class ApplicationModel
    {
        /// <summary>The library's registration entry as last read (null when there is none).</summary>
        internal byte[] RegistrationData;

        /// <summary>
        /// Reads the registration entry the library stores (StoreProxy's thumbnail entry 1) once the
        /// library is open. Nothing here grants a licence: the entry is only kept for the checks
        /// that read it.
        /// </summary>
        internal async Task RefreshEntitlementStateAsync()
        {
            await Task.Run(() =>
            {
                while (!uStorage.DB.IsLoaded && !IsClosed)
                    System.Threading.Thread.Sleep(100);
            }).ConfigureAwait(false);
            if (IsClosed)
                return;
            RegistrationData = new StoreProxy().Proxy_GetThumbnail() as byte[];
        }
    }
}
