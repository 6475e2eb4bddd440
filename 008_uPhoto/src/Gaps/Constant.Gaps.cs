using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calretec.BusinessLogic.Windows.State;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices.Logger;
using uPhoto;
using static uCoreServices.Settings;

/// <summary>Formats the program writes values in.</summary>
internal static class Constant
{
    internal static class GuidFormat
    {
        /// <summary>32 digits without hyphens (Guid format "N").</summary>
        internal const string None = "N";
    }
}
