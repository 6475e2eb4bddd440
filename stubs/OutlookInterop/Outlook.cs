// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's COM automation library, not served
// here): the members the e-mail share calls. Outlook is not present, so creating the application
// fails as COM does when the class is not registered (REGDB_E_CLASSNOTREG); the caller reports it.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public class Application
    {
        public Application()
        {
            throw new COMException("Outlook is not installed.", unchecked((int)0x80040154));
        }

        public object CreateItem(OlItemType itemType) => null;
    }

    public interface Recipients
    {
        object Add(string name);
    }

    public interface Attachments
    {
        object Add(object source);
    }

    public interface MailItem
    {
        string Subject { get; set; }

        string Body { get; set; }

        Recipients Recipients { get; }

        Attachments Attachments { get; }

        void Display(object modal);
    }
}
