/*
 * Holds one application entry as settable data: display name, icon file and index, executable
 * path, UI image source, a bitmap field and its shell association handler.
 */
using Microsoft.UI.Xaml.Media;
using Vanara.PInvoke;
using Windows.Graphics.Imaging;
using static Vanara.PInvoke.Shell32;

namespace Calretec.BusinessLogic
{
    public class AppHandler
    {
        public SoftwareBitmap Bitmap;

        public string Name { get; set; }
        public string IconPath { get; set; }
        public int IconIndex { get; set; }
        public string ExecutablePath { get; set; }
        public ImageSource IconSource { get; set; }
        public IAssocHandler NativeHandler { get; set; }
    }
}
