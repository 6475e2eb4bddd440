using Calretec.ViewModels;

namespace Calretec.WinUI
{
    /// <summary>
    /// Base of the thumbnail grid views: a swap chain view over a ThumbsViewModel.
    /// </summary>
    public abstract class ThumbsView : SwapChainView
    {
        protected ThumbsView(ThumbsViewModel viewModel)
        {
            ViewModel = viewModel;
            viewModel.View = this;
        }

        public ThumbsViewModel ViewModel { get; }

        /// <summary>Drops the GPU images of all thumbnails, to be made again on the next draw.</summary>
        public virtual void RecreateThumbnails()
        {
        }
    }
}
