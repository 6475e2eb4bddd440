/*
 * A thumbnail layout view built on ThumbsViewBase. It holds column, pixel-width, spacing, zoom and
 * label settings, plus arrays and lists for structure, flags, items, visible thumbnails and row
 * indexes. The constructor pairs it with a ThumbnailGrid over the same view model.
 */
using System;
using System.Collections.Generic;
using Calretec.ViewModels;
using uPhoto.Controls;

internal sealed class ThumbsLayout : ThumbsViewBase
{
    private readonly ThumbnailGrid _groupmgr;
    private int _columns;
    private int _pwidth;
    private bool _integrated;
    private bool _fitToHeight;
    (int columns, int pwidth, int space, bool integrated, bool fitToHeight) _state;
    private object _currentJump;
    /// <summary>
    /// Null means no view height has been recorded.
    /// </summary>
    private int? _viewHeight;
    /// <summary>
    /// These start as empty arrays rather than null, so they can be read before any layout is
    /// built.
    /// </summary>
    private object[] _structure = Array.Empty<object>();
    private bool[] _flags = Array.Empty<bool>();
    private ThumbInfo[] _items = Array.Empty<ThumbInfo>();

    private readonly List<ThumbInfo> _visible = new();

    private readonly List<int> _structRows = new();

    private readonly List<int> _sizeCompRows = new();

    private readonly List<ThumbInfo> _updates = new();

    private bool _displayGroupLabels = true;
    private double _zoomLevel = 1.0;
    private double _viewWidth = double.PositiveInfinity;

    public ThumbsLayout(ThumbsViewModel viewmodel)
    : base(viewmodel)
    {
        _groupmgr = new ThumbnailGrid(viewmodel);
    }
}
