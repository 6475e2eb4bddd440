/*
 * A byte buffer backed by a growable list.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ByteBuffer : IByteBuffer, IDisposable
{
    private List<byte> _bytes = new List<byte>();

    public ByteBuffer()
    {
    }

    public void Dispose()
    {
        // Clear runs while the list still exists, before the reference is dropped.
        Clear();
        _bytes = null;
    }
}
