/*
 * Owns one reference to a COM interface pointer, held as a native integer where zero means empty.
 * FromHandle and FromPointer add a reference to the pointer they are given, while TakeOwnership,
 * Wrap and Adopt take over a reference the caller already holds. AddRef, Release and
 * QueryInterface call through the ComUnknown view of the pointer only when it is non-zero. Detach,
 * TransferTo and TransferOut hand the reference out and leave the handle zero, and Dispose
 * releases whatever reference is still held.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

internal struct ComHandle<T> : IDisposable where T : unmanaged
{
    private nint handle;

    private ComHandle(nint value)
    {
        handle = value;
    }

    internal readonly bool IsValid()
    {
        return handle != 0;
    }

    internal readonly nint GetHandle()
    {
        return handle;
    }

    /// <summary>
    /// Points at the field itself, so native code can write an out pointer into it; this holds only
    /// while the struct stays at a fixed address.
    /// </summary>
    internal unsafe void** GetHandleAddress()
    {
        return (void**)Unsafe.AsPointer(ref handle);
    }

    internal unsafe T** GetTypedHandleAddress()
    {
        return (T**)Unsafe.AsPointer(ref handle);
    }

    internal unsafe void* GetVoidPointer()
    {
        return (void*)GetHandle();
    }

    internal unsafe T* GetTypedPointer()
    {
        return (T*)GetHandle();
    }

    internal unsafe U* GetPointer<U>() where U : unmanaged
    {
        return (U*)GetHandle();
    }

    internal unsafe HResult QueryInterface(Guid* iid, void** result)
    {
        if (handle == 0)
        {
            return HResultCodes.PointerError;
        }

        return GetPointer<ComUnknown>()->QueryInterface(iid, result);
    }

    internal unsafe uint AddRef()
    {
        if (handle == 0)
        {
            return 0u;
        }

        return GetPointer<ComUnknown>()->AddRef();
    }

    internal unsafe uint Release()
    {
        if (handle == 0)
        {
            return 0u;
        }

        return GetPointer<ComUnknown>()->Release();
    }

    internal unsafe T* Detach()
    {
        T* result = null;
        TransferTo((void**)&result);
        return result;
    }

    /// <summary>
    /// Interlocked.Exchange writes the old pointer to target and zeroes the handle in one step, so
    /// the reference passes to the caller rather than being released here.
    /// </summary>
    internal unsafe void TransferTo(void** target)
    {
        *(nint*)target = Interlocked.Exchange(ref handle, IntPtr.Zero);
    }

    internal unsafe void TransferOut(out void* target)
    {
        target = null;
        fixed (void** address = &target)
        {
            TransferTo(address);
        }
    }

    internal static ComHandle<T> FromHandle(nint value)
    {
        ComHandle<T> result = new ComHandle<T>(value);
        result.AddRef();
        return result;
    }

    internal static unsafe ComHandle<T> FromPointer(void* value)
    {
        return FromHandle((nint)value);
    }

    internal static ComHandle<T> TakeOwnership(ref nint value)
    {
        ComHandle<T> result = new ComHandle<T>(value);
        value = 0;
        return result;
    }

    internal static ComHandle<T> Wrap(nint value)
    {
        return new ComHandle<T>(value);
    }

    internal static unsafe ComHandle<T> Adopt(void** value)
    {
        nint adopted = *(nint*)value;
        *value = null;
        return new ComHandle<T>(adopted);
    }

    void IDisposable.Dispose()
    {
        Release();
    }
}
