// Stand-in for Vanara.PInvoke.User32 (not served here): the user32 declarations the program
// calls.
using System.Runtime.InteropServices;

namespace Vanara.PInvoke
{
    public static partial class User32
    {
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyIcon(HICON hIcon);
    }
}
