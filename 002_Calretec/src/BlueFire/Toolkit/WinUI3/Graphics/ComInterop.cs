using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// An HRESULT as returned by the COM calls of the Direct2D interop: negative values are failures.
/// </summary>
internal readonly struct HResult
{
    private readonly int value;

    public HResult(int value)
    {
        this.value = value;
    }

    public static explicit operator HResult(int value) => new HResult(value);

    public static implicit operator int(HResult hr) => hr.value;

    public bool IsSuccess() => value >= 0;

    public bool IsFailure() => value < 0;

    /// <summary>
    /// Throws the exception that belongs to a failed HRESULT; errorInfo is handed to
    /// Marshal.ThrowExceptionForHR.
    /// </summary>
    public void ThrowIfFailed(nint errorInfo)
    {
        if (value < 0)
        {
            Marshal.ThrowExceptionForHR(value, errorInfo);
        }
    }

    public override string ToString() => "0x" + value.ToString("X8");
}

internal static class HResultCodes
{
    /// <summary>E_POINTER.</summary>
    public static readonly HResult PointerError = (HResult)unchecked((int)0x80004003);

    /// <summary>
    /// Queries the COM object behind a managed wrapper for the interface iid. On success the
    /// handle holds the reference the query returned.
    /// </summary>
    public static HResult TryGetInterface<T>(object wrapper, Guid iid, out ComHandle<T> handle) where T : unmanaged
    {
        handle = default;
        nint unknown = Marshal.GetIUnknownForObject(wrapper);
        try
        {
            int hr = Marshal.QueryInterface(unknown, in iid, out nint result);
            if (hr >= 0)
            {
                handle = ComHandle<T>.Wrap(result);
            }
            return (HResult)hr;
        }
        finally
        {
            Marshal.Release(unknown);
        }
    }
}

/// <summary>
/// IUnknown, called through its vtable.
/// </summary>
internal unsafe struct ComUnknown
{
    private readonly void** lpVtbl;

    public HResult QueryInterface(Guid* iid, void** result)
    {
        fixed (ComUnknown* self = &this)
        {
            return (HResult)((delegate* unmanaged[Stdcall]<ComUnknown*, Guid*, void**, int>)lpVtbl[0])(self, iid, result);
        }
    }

    public uint AddRef()
    {
        fixed (ComUnknown* self = &this)
        {
            return ((delegate* unmanaged[Stdcall]<ComUnknown*, uint>)lpVtbl[1])(self);
        }
    }

    public uint Release()
    {
        fixed (ComUnknown* self = &this)
        {
            return ((delegate* unmanaged[Stdcall]<ComUnknown*, uint>)lpVtbl[2])(self);
        }
    }
}

/// <summary>
/// Win2D's ICanvasFactoryNative (an IInspectable): finds or creates the Win2D wrapper of a native
/// Direct2D resource.
/// </summary>
internal unsafe struct ComInterfaceHandle
{
    public static readonly Guid HandleInterfaceId = new Guid("695C440D-04B3-4EDD-BFD9-63E51E9F7202");

    private readonly void** lpVtbl;

    /// <summary>
    /// ICanvasFactoryNative::GetOrCreate, the first method after the six of IInspectable.
    /// </summary>
    public HResult GetOrCreate(void* device, void* resource, float dpi, void** wrapper)
    {
        fixed (ComInterfaceHandle* self = &this)
        {
            return (HResult)((delegate* unmanaged[Stdcall]<ComInterfaceHandle*, void*, void*, float, void**, int>)lpVtbl[6])(self, device, resource, dpi, wrapper);
        }
    }
}

/// <summary>
/// Win2D's ICanvasResourceWrapperNative: hands out the native resource behind a Win2D object.
/// </summary>
internal unsafe struct ComVTableHandle
{
    public static readonly Guid VTableInterfaceId = new Guid("5F10688D-EA55-4D55-A3B0-4DDB55C0C20A");

    private readonly void** lpVtbl;

    /// <summary>
    /// ICanvasResourceWrapperNative::GetNativeResource, the first method after IUnknown.
    /// </summary>
    public HResult GetResource(void* device, float dpi, Guid* iid, void** resource)
    {
        fixed (ComVTableHandle* self = &this)
        {
            return (HResult)((delegate* unmanaged[Stdcall]<ComVTableHandle*, void*, float, Guid*, void**, int>)lpVtbl[3])(self, device, dpi, iid, resource);
        }
    }
}

internal static class ComHandleExtensions
{
    /// <summary>
    /// ComHandle.Get() gives a reference to the interface struct the handle points at.
    /// </summary>
    public static unsafe ref T Get<T>(this ComHandle<T> handle) where T : unmanaged
    {
        return ref Unsafe.AsRef<T>(handle.GetTypedPointer());
    }

    /// <summary>
    /// The type whose GUID names the interface: the type itself.
    /// </summary>
    public static Type GetGuidType(this Type type)
    {
        return type;
    }
}
