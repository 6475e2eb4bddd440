using Calretec.Models;
using uCoreServices;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

internal sealed partial class SafeCommands
{
    private static ApplicationModel GetModel() => ApplicationModel.CurrentModel;

    /// <summary>Open safe: the selected safe is shown, opened first with its password when it is closed.</summary>
    internal static void Action_OpenSafe()
    {
        AlbumSourceRegistry.Navigate(new uState(DataContext.Instance.Selection[0].DBObject));
    }

    /// <summary>
    /// A closed safe asks its password; on OK it is opened (Safe_OpenSafeByName). False when the
    /// dialog is cancelled, and the safe stays closed.
    /// </summary>
    internal static bool OpenSafe(Safe safe)
    {
        using (var form = new SafeAuthorizationForm())
        {
            form.Setup(safe, true);
            if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return false;
        }
        DBInstance.ExecCommand(new Safe_OpenSafeByName(safe.Name));
        return true;
    }
}
