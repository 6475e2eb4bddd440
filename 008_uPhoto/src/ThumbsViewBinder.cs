using Calretec.ViewModels;

internal sealed class ThumbsViewBinder : ThumbsViewBase {
  public ThumbsViewBinder(ThumbsViewModel viewModel) : base(viewModel) {
    Host = new GridSettings();
    // The "as" cast yields null when the view is not a ThumbViewGL, so ThumbnailOptions
    // may be null.
    Host.ThumbnailOptions = viewModel.View as uPhoto.Controls.ThumbViewGL;
  }
}
