/*
 * Draws a thumbnail grid onto a swap chain panel and routes pointer, wheel, tap and drag events
 * from its host to shared handlers. While the view is navigated to, it creates the swap chain and
 * reacts to thumbnail messages from the application message bus. Thumbnail updates arrive in
 * batches, so one redraw covers many changes. Leaving the view cancels any rename, releases the
 * swap chain and clears the subscriptions. Each frame clears the surface, then draws thumbnails,
 * groups and, in the selection and face modes, the selection rectangle. A paint error is logged
 * once per distinct text and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reactive.Linq;

using GraphicProcessor;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

using Calretec.BusinessLogic;
using Calretec.BusinessLogic.OrthoView;
using Calretec.ViewModels;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;

using uCoreServices;
using uCoreServices.Logger;

using uPhoto.Controls;

using uStorage;

using MouseButtons = System.Windows.Forms.MouseButtons;

internal sealed partial class ThumbnailsPanelView : ThumbsView, IDisposable, IThumbnailsView, IKeyEventReceiver
{
	public ThumbnailsPanelView( ThumbsViewModel viewModel )
		: base( viewModel )
	{
		InitializeComponent();

		// The binder uses the same view model as the base view, so both read the same thumbnail
		// state.
		viewController = new ThumbsViewBinder( viewModel );

		SwapChainHost.SizeChanged += this.OnSwapChainHostSizeChanged;
		SwapChainHost.PointerMoved += OnSwapChainHost_PointerMoved;
		SwapChainHost.PointerPressed += this.OnSwapChainHostSizeChanged;
		SwapChainHost.PointerReleased += OnSwapChainHost_PointerReleased;
		SwapChainHost.PointerWheelChanged += OnSwapChainHostPointerWheelChanged;
		SwapChainHost.DoubleTapped += this.OnSwapChainHostSizeChanged;
		SwapChainHost.PointerExited += OnSwapChainHost_PointerExited;
		SwapChainHost.Tapped += this.OnSwapChainHostSizeChanged;
		SwapChainHost.DragEnter += this.OnSwapChainHostDragDrop;
		SwapChainHost.DragStarting += this.OnSwapChainHostDragDrop;
		SwapChainHost.DragOver += OnSwapChainHost_PointerReleased;
		SwapChainHost.Drop += OnSwapChainHost_PointerMoved;
		SwapChainHost.DropCompleted += this.OnSwapChainHostDragDrop;

		// Runs once at construction so the layout is set before the first host resize event
		// arrives.
		OnSizeChanged();
	}

	List<PersonItem> mPersons = [];

	public override void NavigatedTo()
	{
		base.NavigatedTo();

		EnsureSwapChain();

		// Every subscription goes into Subscriptions, so NavigatedFrom can drop them all with one
		// Clear and Dispose can dispose them.
		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsViewRefresh>().ObserveOnUI().Subscribe( this.OnRefreshThumbnailsViewEvent ) );
		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsViewOptionsRefresh>().ObserveOnUI().Subscribe( this.OnRefreshThumbnailsViewEvent ) );
		Subscriptions.Add( Messages.Instance.Observe<RemoveThumbnails>().ObserveOnUI().Subscribe( this.OnRemoveThumbnails ) );
		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsClearThumbs>().ObserveOnUI().Subscribe( this.OnClearThumbs ) );

		// Thumbs update with debounce to avoid redraw the whole view each time
		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsUpdateThumbnail>()
			.Buffer( TimeSpan.FromMilliseconds( 100 ) )
			.Where( static list => list.Count > 0 )
			.ObserveOnUI()
			.Subscribe( this.OnThumbnailChangedEvent ) );

		#pragma warning disable CS0618
		// CS0618 is the obsolete-member warning, which these two message types raise.
		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsSetRowInterval>().ObserveOnUI().Subscribe( this.OnSetRowIntervalEvent ) );
		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsSetFirstVisibleThumbnail>().ObserveOnUI().Subscribe( this.OnSetFirstVisibleThumbnailEvent ) );
		#pragma warning restore CS0618
		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsSetSelection>().ObserveOnUI().Subscribe( this.OnSetSelectionThumbEvent ) );

		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsViewRefreshWithThumbnails>().ObserveOnUI().Subscribe( this.OnRefreshWithThumbnailsEvent ) );

		Subscriptions.Add( Messages.Instance.Observe<ThumbnailsSetFacesViewMode>().ObserveOnUI().Subscribe( this.OnSetFacesViewMode ) );

		// After subscribing, the view starts scrolled to the host's maximum scroll value.
		this.ScrollToValue( viewController.Host.MaxScrollValue );
	}

	public override void NavigatedFrom()
	{
		// The rename is cancelled before the swap chain is released.
		CancelRename();

		this.ReleaseSwapChain();

		base.NavigatedFrom();

		Subscriptions.Clear();
	}

	public void Dispose()
	{
		// Disposes the subscriptions, unlike NavigatedFrom, which only clears them.
		Subscriptions.Dispose();
		ClearRenameTextBox();
		MasterGrid = null;
	}

	public override void OnLoad( RoutedEventArgs e )
	{
		mLoaded = true;

		viewController.ClearThumbnailDisplayCache();

		// A null value gives the row interval handler no scroll position, unlike
		// OnScrollViewChanged, which passes one.
		this.OnSetRowIntervalEvent( null );

		this.Refresh();

		Messages.Instance.Publish( new ThumbnailsViewHasLoaded( this ) );
	}

	public override void OnConstructed()
	{
		base.SizeChanged += this.OnSwapChainHost_PointerReleased;
	}

	public override void HandleDeviceLost()
	{
		// Thumbnail rasters are released before the base device-lost handling runs.
		this.RecreateThumbnails();
		base._device_DeviceLost();
	}

	public override void RecreateThumbnails()
	{
		foreach( ThumbInfo thumb in ViewModel.Thumbs )
		{
			// Every thumb is removed from the shutdown runner, even one whose Raster is null; only
			// non-null rasters are released.
			ShutdownRunner.GetInstance().RemoveAndClean( thumb );

			if( thumb.Raster == null )
				continue;

			Raster raster = thumb.Raster;
			Raster.Release( raster );
		}
	}

	public override void OnScrollViewChanged( int value )
	{
		// Ignores a value that is non-zero and within WorldCoefficient of the maximum. With a
		// maximum of 1000 and a coefficient of 20, a value of 990 is skipped, while a value of 0
		// always goes through.
		if( value != 0 && Math.Abs( value - viewController.Host.MaxScrollValue ) < this.WorldCoefficient )
			return;

		this.OnSetRowIntervalEvent( value );
	}

	public void PreviewKeyDown( object sender, Windows.System.VirtualKey e )
	{
		this.OnSwapChainHost_PointerReleased( sender, e );
	}

	public void PreviewKeyUp( object sender, Windows.System.VirtualKey e )
	{
		this.OnSwapChainHostSizeChanged( sender, e );
	}

	public override void OnDrawContent( Microsoft.Graphics.Canvas.CanvasDrawingSession drawingSurface )
	{
		try
		{
			// Clearing first removes the previous frame before anything is drawn.
			drawingSurface.Clear( Theme.Current.SolidBackgroundFillColorTertiaryBrush );

			drawingSurface.TextAntialiasing = Microsoft.Graphics.Canvas.Text.CanvasTextAntialiasing.ClearType;

			var graphicsState = new CanvasTextRenderer { drawingSession = drawingSurface };
			this.OnDrawThumbnails( graphicsState );

			// Groups get their own renderer and are drawn after the thumbnails, so they paint on
			// top of them.
			var graphicsState2 = new CanvasTextRenderer { drawingSession = drawingSurface };
			this.DrawGroups( graphicsState2 );

			if( ViewModel.ControlMode == ThumbViewMode.FaceTransferring || ViewModel.ControlMode == ThumbViewMode.Faces || ViewModel.ControlMode == ThumbViewMode.Selection )
			{
				// The rectangle is filled with the accent colour at opacity 128 and then outlined
				// at full strength.
				drawingSurface.FillRectangle( ViewModel.SelectionRect.Rect(), Theme.Current.AccentFillColorSelectedTextBackgroundBrush.Opacity( 128 ) );
				drawingSurface.DrawRectangle( ViewModel.SelectionRect.Rect(), Theme.Current.AccentFillColorDefaultBrush );
			}

			if( mNeedShowTextBox )
			{
				var thumb = ViewModel.RenamingThumbnail as ThumbInfo;
				var ptTransformed = new Point( Convert.ToInt32( thumb.DrawRect.X + thumb.DrawRect.Width / 2 - 103 ), Convert.ToInt32( thumb.DrawRect.Bottom - 40 ) );
			}
		}
		catch( Exception ex )
		{
			// A paint error is logged only when its text differs from the last logged one, so an
			// error that repeats every frame is written once; it is rethrown in every case.
			if( string.IsNullOrEmpty( ViewModel.LastOnPaintExceptionString ) || ex.ToString() != ViewModel.LastOnPaintExceptionString )
			{
				ViewModel.LastOnPaintExceptionString = ex.ToString();
				Logger.Append( ViewModel.LastOnPaintExceptionString );
			}

			throw;
		}
	}

	private EventHandler mThumbsChangedHandler;

	private bool mLoaded;

	private EventHandler mSelectionChangedHandler;

	private bool mStartDragging;

	private ThumbsViewBase mDefaultView;

	private ThumbsViewBase mFacesView;

	private object mSyncRoot;

	private bool mIsUpdating;

	private ThumbsViewBase mPreviewView;

	private ThumbsViewBase mGroupedView;

	private ThumbsViewBase mTransferView;

	internal ThumbsViewBase viewController;

	private Point mStartSelectionPoint = default;

	private Point mCurrentMousePosition = default;

	private bool mMouseEntered;

	private MouseButtons mPreviousPressedButton;

	private TextBox mRenameTextBox;

	private PersonsDropdown mPersonsDropdown;

	private bool mNeedShowTextBox;

	private bool mDragging;

	private bool mIsContextMenuOpened;

	/// <summary>
	/// Stays null until a removal sets candidates.
	/// </summary>
	private List<ThumbInfo> mCandidatePhotosToRemove = null;

	private ThumbInfo mLastOutOfBoundsDragEnteredThumb;

	public delegate void ThumbEventHandler( object sender, ThumbEventArgs e );

	/// <summary>
	/// Carries the file names and bitmap of a dragged thumbnail.
	/// </summary>
	internal sealed class ThumbEventArgs
	{
		public string[] fileNames;

		public Bitmap thumbBitmap;
	}

	private async void StartThumbDrag( ThumbInfo thumb, PointerRoutedEventArgs e )
	{
		// mStartDragging blocks a second drag while the awaited drag is still running.
		if( thumb == null || mStartDragging )
			return;

		// Virtual folder nodes cannot be dragged.
		if( thumb.DBObject is VirtualFolderNode )
			return;

		// The current thumb is recorded before the drag begins.
		ThumbnailState.CurrentThumb = thumb;
		mStartDragging = true;
		// capture current PointerPoint
		Microsoft.UI.Input.PointerPoint currentPoint = e.GetCurrentPoint( SwapChainPanel );

		try
		{
			// start drag&drop
			await SwapChainHost.StartDragAsync( currentPoint );
		}
		finally
		{
			// Runs even if StartDragAsync throws, so a failed drag does not block every later one.
			mStartDragging = false;
		}
	}
}
