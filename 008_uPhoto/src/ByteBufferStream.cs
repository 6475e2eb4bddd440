/*
 * Wraps a byte array as a stream-style buffer, tracking an origin, a current position, the used
 * length and the capacity, with flags for growth, writing and open state. Three constructors cover
 * the cases: an empty growable buffer of a given capacity, a whole existing array, or a window
 * into an array.
 */
using System;

internal sealed class ByteBufferStream : NativeResource, IDisposable
{
    private byte[] buffer;

    private int origin;

    private int position;

    private int length;

    private int capacity;

    private bool expandable;

    private bool writable;

    private bool isOpen;

    private bool exposable;

    public ByteBufferStream(int capacity)
    {
        // A capacity of zero is allowed and gives an empty array; only negative values are
        // rejected.
        if (capacity < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        buffer = new byte[capacity];
        this.capacity = capacity;
        expandable = true;
        writable = true;
        origin = 0;
        isOpen = true;
    }

    public ByteBufferStream(byte[] buffer, bool writable)
    {
        int num = default(int);
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        // The caller's array is held directly, and expandable keeps its default false here, unlike
        // the capacity constructor.
        this.buffer = buffer;
        num = buffer.Length;
        capacity = num;
        length = num;
        this.writable = writable;
        origin = 0;
        isOpen = true;
    }

    public ByteBufferStream(byte[] buffer, int index, int count, bool writable)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        // Comparing this way avoids computing index + count, which could overflow int. For
        // example, Length 10, index 4 and count 7 give 6 < 7, so it throws.
        if (buffer.Length - index < count)
        {
            throw new ArgumentException();
        }
        this.buffer = buffer;
        int num = index;
        position = num;
        origin = num;
        // Capacity and length are absolute offsets into the array, not the window's size. For
        // example, index 4 and count 3 give origin and position 4, and capacity and length 7.
        capacity = num = index + count;
        length = num;
        this.writable = writable;
        expandable = false;
        isOpen = true;
    }
}
