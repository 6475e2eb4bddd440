using Microsoft.UI.Xaml;

namespace Calretec.WinUI
{
    /// <summary>
    /// The application's own resources, set up at launch: the theme the drawn views (Theme.Current)
    /// follow, which is the theme the application runs in (ThemeLoader).
    /// </summary>
    public static class AppResources
    {
        public static void Merge(Application application)
        {
            global::ThemeLoader.Load();
        }
    }
}
