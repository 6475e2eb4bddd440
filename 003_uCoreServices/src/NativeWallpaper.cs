/*
 * Sets the desktop wallpaper. Set writes the chosen layout into the current user's Control
 * Panel\Desktop registry key, then has Windows apply the image and broadcasts a settings change.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32;


public static class NativeWallpaper
{
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int SystemParametersInfo(uint uiAction, uint uiParam, string pvParam, uint fWinIni);
    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool PostMessage(nint hWnd, uint Msg, nint wParam, nint lParam);

    /// <summary>
    /// 0xffff is the Win32 broadcast handle, so the message goes to all top-level windows.
    /// </summary>
    private static readonly nint HWND_BROADCAST = new System.IntPtr(0xffff);
    public enum Style : int
    {
        Centered,
        Stretched,
        Tiled,
        Fit,
        Fill
    }
    public static void Set(string path, Style style)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", true))
        {
            // If the key cannot be opened, the layout is left as it was, but the image is still
            // applied.
            if (key != null)
            {
                // Tiling is set by TileWallpaper alone, so Tiled and Centered share WallpaperStyle
                // 0 and differ only in that flag.
                switch (style)
                {
                    case Style.Tiled:
                        key.SetValue(@"WallpaperStyle", "0");
                        key.SetValue(@"TileWallpaper", "1");
                        break;
                    case Style.Centered:
                        key.SetValue(@"WallpaperStyle", "0");
                        key.SetValue(@"TileWallpaper", "0");
                        break;
                    case Style.Stretched:
                        key.SetValue(@"WallpaperStyle", "2");
                        key.SetValue(@"TileWallpaper", "0");
                        break;
                    case Style.Fit:
                        key.SetValue(@"WallpaperStyle", "1");
                        key.SetValue(@"TileWallpaper", "0");
                        break;
                    case Style.Fill:
                        key.SetValue(@"WallpaperStyle", "3");
                        key.SetValue(@"TileWallpaper", "0");
                        break;
                }

                
            }
        }

        // Runs after the registry write so the new layout is in place when the image is applied.
        SystemParametersInfo(0x0014, 0, path, 0x0001);
        PostMessage(HWND_BROADCAST, 26, nint.Zero, nint.Zero);
    }
}
