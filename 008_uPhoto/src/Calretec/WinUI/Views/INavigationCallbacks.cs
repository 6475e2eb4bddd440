namespace Calretec.WinUI.Infrastructure
{
    /// <summary>
    /// A screen told when it is about to be shown, has been shown, is about to be left and has
    /// been left.
    /// </summary>
    public interface INavigationCallbacks
    {
        void NavigatingTo();

        void NavigatedTo();

        void NavigatingFrom();

        void NavigatedFrom();
    }

    /// <summary>
    /// A photo view (DataContext keeps the screens' history while one is shown).
    /// </summary>
    public interface IImageView
    {
    }
}
