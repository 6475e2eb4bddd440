using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calretec.BusinessLogic.Windows.State;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices.Logger;
using uPhoto;
using static uCoreServices.Settings;

internal sealed partial class ScreenHolders
{
    /// <summary>The security identifier of the signed-in Windows user.</summary>
    internal static string GetCurrentSid() => System.Security.Principal.WindowsIdentity.GetCurrent().User?.Value;
}
