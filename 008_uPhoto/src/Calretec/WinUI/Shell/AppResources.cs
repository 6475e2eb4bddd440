using Microsoft.UI.Xaml;

namespace Calretec.WinUI
{
    /// <summary>
    /// The application's own resources, merged into App's resources at launch: the theme the
    /// settings chose, which the drawn views (Theme.Current) follow.
    /// </summary>
    public static class AppResources
    {
        public static void Merge(Application application)
        {
            // The views draw with Theme.Current, so it follows the theme the application runs in.
            Theme.IsDark = application.RequestedTheme == ApplicationTheme.Dark;
            var resources = new ResourceDictionary();
            resources["AppAccentColor"] = Theme.Current.AccentFillColorDefaultBrush;
            resources["AppTextColor"] = Theme.Current.TextFillColorPrimaryBrush;
            application.Resources.MergedDictionaries.Add(resources);
        }
    }
}
