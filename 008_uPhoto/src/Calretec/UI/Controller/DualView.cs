/*
 * Holds the shared state of a two-view display. For a primary and a secondary view it keeps a
 * window layout, size, location, fullscreen flag, slide show host, OrthoViewGL view, image model
 * and Screen, plus one flag for swapped views; other code reads and writes these internal fields.
 */
using Calretec.UI.UI;
using Calretec.WinUI.ViewModels;
using System.Drawing;
using System.Windows.Forms;
using uPhoto;
using uPhoto.Controls;

namespace Calretec.UI.Controller
{
	public class DualView
	{
		internal WindowLayout _primaryWindowLayout;

		internal Size _primaryViewSize;

		internal Point _primaryViewLocation;

		internal WindowLayout _secondaryWindowLayout;

		internal Size _secondaryViewSize;

		internal Point _secondaryViewLocation;

		internal bool _isPrimaryFullscreen;

		internal bool _isSecondaryFullscreen;

		internal bool _isViewsSwapped;

		internal SlideShowHost _primarySlideShow;

		internal SlideShowHost _secondarySlideShow;

		internal OrthoViewGL _mainView;

		internal ImageViewModel _mainImageModel;

		internal OrthoViewGL _secondaryView;

		internal ImageViewModel _secondaryImageModel;

		internal Screen _primaryScreen;

		internal Screen _secondaryScreen;
	}
}
