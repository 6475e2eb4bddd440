using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calretec.BusinessLogic.Windows.State;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices.Logger;
using uPhoto;
using static uCoreServices.Settings;

/// <summary>A registered account: its security id and the name shown for it.</summary>
internal sealed class ApiIdentity
{
    public Guid Sid;
    public string Notes;
}
