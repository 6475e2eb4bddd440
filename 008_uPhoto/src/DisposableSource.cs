/*
 * Wraps a SourcePair2 as a block transform and fixes its async mode, notification interval and
 * async switch threshold at construction. The last two are derived from the resolution the source
 * reports. Dispose releases whatever source the holder refers to, and only if that source is
 * disposable.
 */
using System;

internal sealed partial class DisposableSource : IBlockTransform, IDisposable
{
    private readonly SourcePair2 source;
    private readonly bool isAsync;
    private readonly bool _notifyIfClosed;
    private readonly int _notifyEvery;
    private readonly int _switchNeedAsync;
    private SourceHolder _holder;
    private bool _disposed;

    private readonly object _lockState = new object();

    public DisposableSource(bool async, SourcePair2 src, bool notifyIfClosed = false)
    {
        isAsync = async;
        source = src;
        _notifyIfClosed = notifyIfClosed;

        _notifyIfClosed = true;
        var res = source.GetResponse().GetResolution();
        _notifyEvery = CalcNotifyEvery(res, async);
        _switchNeedAsync = CalcSwitchNeedAsync(res, async);
    }

    public void Dispose()
    {
        // The holder is cleared only after a disposable source is disposed, so a holder with a
        // non-disposable source stays set.
        IDisposable disposable = _holder?.Source as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
            _holder = null;
        }
    }

    private sealed class SourceHolder
    {
        public bool IsOwned;
        public IBlockTransform Source;
    }
}
