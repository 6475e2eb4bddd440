/*
 * Four mail choices; Default is zero, so unset fields hold Default.
 */
namespace Calretec.UI.Services.MailIntegration
{
    public enum MailApp
	{
        Default,
        Outlook,
        Win10,
        Gmail
    }
}
