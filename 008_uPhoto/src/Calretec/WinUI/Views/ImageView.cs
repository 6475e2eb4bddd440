using Calretec.WinUI.ViewModels;

namespace Calretec.WinUI
{
    /// <summary>
    /// Base of the photo views (viewer, slideshow): a swap chain view over an ImageViewModel.
    /// </summary>
    public abstract class ImageView : SwapChainView
    {
        protected ImageView(ImageViewModel viewModel)
        {
            ViewModel = viewModel;
            InitializeComponent();
        }

        public ImageViewModel ViewModel { get; }
    }
}
