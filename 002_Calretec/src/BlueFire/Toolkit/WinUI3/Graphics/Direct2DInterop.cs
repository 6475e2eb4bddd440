/*
 * Connects Win2D objects with the native COM interfaces behind them, in both directions.
 * GetWrappedResource and GetResourceHandle go through QueryWrappedResource, which asks a Win2D
 * wrapper for its native resource under a given interface id, along with the device reference from
 * FromAbi and a DPI. GetOrCreate and GetOrCreateFromPtr go the other way. They turn a native
 * pointer into a Win2D projection through a handle that LazyInitializeDxResource looks up once and
 * keeps in static state. The shorter overloads only pass a null device and a DPI of 0 to the full
 * overload.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Graphics.Canvas;
using Windows.Graphics.DirectX.Direct3D11;
using WinRT;
using WinRT.Interop;
namespace BlueFire.Toolkit.WinUI3.Graphics;

public static class Direct2DInterop
{
    /// <summary>
    /// Set once the handle lookup fails. After that, GetIID_ID2D1Resource returns null at once and
    /// the lookup is never retried, so every GetOrCreateFromPtr call returns null.
    /// </summary>
    private static bool DXRESOURCE_WORKAROUND;
    /// <summary>
    /// Handle cached by LazyInitializeDxResource and shared by all callers; it stays invalid until
    /// a lookup succeeds.
    /// </summary>
    private static ComHandle<ComInterfaceHandle> _iid_ID2D1Resource;
    /// <summary>
    /// Interface id that FromAbi queries for when the device is not a projected object it can
    /// unwrap.
    /// </summary>
    private static readonly Guid IID_ID3D11Resource =
        new("DC8E63F3-D12B-4952-B47B-5E45026A862D");
    /// <summary>
    /// Double-checked setup: the first check skips the lock once the handle exists, and the second,
    /// under the lock, stops two threads from both wrapping a handle.
    /// </summary>
    private static void LazyInitializeDxResource()
    {
        if (_iid_ID2D1Resource.IsValid())
        {
            return;
        }
        lock(typeof(Direct2DInterop))
        {
            if (_iid_ID2D1Resource.IsValid())
            {
                return;
            }
            // Queries the native object behind CanvasDevice.As for
            // ComInterfaceHandle.HandleInterfaceId; a success code that comes with a zero pointer
            // counts as failure.
            HResult hr = (HResult)CanvasDevice.As<WinRT.IWinRTObject>().NativeObject.TryAs(
                ComInterfaceHandle.HandleInterfaceId, out nint resource
            );
            if (hr.IsSuccess() && resource != nint.Zero)
            {
                _iid_ID2D1Resource = ComHandle<ComInterfaceHandle>.Wrap(resource);
                return;
            }
            // The failure is recorded, not thrown, so callers get null results instead of an
            // exception.
            DXRESOURCE_WORKAROUND = true;
        }
    }
    /// <summary>
    /// Returns the cached handle's typed pointer, or null when the lookup failed now or before;
    /// callers must check for null before calling through it.
    /// </summary>
    private static unsafe ComInterfaceHandle* GetIID_ID2D1Resource()
    {
        if (!DXRESOURCE_WORKAROUND)
        {
            LazyInitializeDxResource();
            if (!_iid_ID2D1Resource.IsValid())
            {
                return null;
            }
            return _iid_ID2D1Resource.GetTypedPointer();
        }
        return null;
    }
    /// <summary>
    /// Returns an object reference for the device, or null when the device is null or any step
    /// throws, because the catch swallows every exception. A device that ComWrappers can unwrap
    /// gives a reference to its own pointer. Any other object is queried through its IUnknown for
    /// IID_ID3D11Resource.
    /// </summary>
    private static IObjectReference FromAbi(IDirect3DDevice canvasDevice)
    {
        if (canvasDevice is not null)
        {
            try
            {
                if (ComWrappersSupport.TryUnwrapObject(canvasDevice, out var objRef))
                {
                    return ComWrappersSupport.GetObjectReferenceForInterface(objRef.ThisPtr);
                }
                nint unknown = 0;
                try
                {
                    // GetIUnknownForObject adds a reference, and the finally block gives it back
                    // whether or not the query succeeds.
                    unknown = Marshal.GetIUnknownForObject(canvasDevice);
                    using (objRef = ComWrappersSupport.GetObjectReferenceForInterface(unknown))
                    {
                        return objRef.As(IID_ID3D11Resource);
                    }
                }
                finally
                {
                    Marshal.Release(unknown);
                }
            }
            catch
            {
            }
        }
        return default;
    }
    /// <summary>
    /// Returns the raw handle for an unmanaged interface type and throws on a failed HRESULT
    /// instead of returning null. QueryWrappedResource writes the result straight into the handle's
    /// storage.
    /// </summary>
    internal static unsafe ComHandle<T> GetResourceHandle<T>(CanvasDevice canvasDevice, object wrapper, float dpi) where T : unmanaged
    {
        if (wrapper is null)
        {
            throw new ArgumentException(null, nameof(wrapper));
        }
        Guid iid = typeof(T).GetGuidType().GUID;
        ComHandle<T> r = default;
        QueryWrappedResource(canvasDevice, wrapper, dpi, &iid, r.GetHandleAddress()).ThrowIfFailed((nint)0);
        return r;
    }
    /// <summary>
    /// Gets the ComVTableHandle interface from the wrapper and calls its GetResource with the
    /// device pointer, the DPI and the interface id, which writes the result into projection. A
    /// null wrapper gives PointerError, and a failed interface query returns that HRESULT
    /// unchanged.
    /// </summary>
    internal static unsafe HResult QueryWrappedResource(CanvasDevice canvasDevice, object wrapper, float dpi, Guid* iid, void** projection)
    {
        if (wrapper is null)
        {
            return HResultCodes.PointerError;
        }
        ComHandle<ComVTableHandle> p_Tmp = default;
        try
        {
            HResult hresult = HResultCodes.TryGetInterface<ComVTableHandle>(wrapper, ComVTableHandle.VTableInterfaceId, out p_Tmp);
            if (hresult.IsFailure())
            {
                return hresult;
            }
            using (IObjectReference devicePtr = FromAbi(canvasDevice))
            {
                return p_Tmp.Get().GetResource(
                    (void*)(devicePtr?.ThisPtr ?? default),
                    dpi,
                    iid,
                    projection
                );
            }
        }
        finally
        {
            // Runs on every return path, so the wrapper interface taken above is always given
            // back.
            p_Tmp.Release();
        }
    }
    /// <summary>
    /// Returns the native Direct2D resource wrapped by a Win2D CanvasBitmap, CanvasRenderTarget, or
    /// ICanvasImage as the COM interface T.
    /// </summary>
    /// <returns>The interface or null if the query fails.</returns>
    public static T GetWrappedResource<T>(object wrapper) where T : class
    {
        CanvasDevice? canvasDevice = default!;
        object wrapper_ = wrapper;
        T result = GetWrappedResource<T>(canvasDevice, wrapper_, dpi: default);
        return result;
    }
    /// <summary>
    /// Returns the native Direct2D resource wrapped by a Win2D CanvasBitmap, CanvasRenderTarget, or
    /// ICanvasImage as the COM interface T.
    /// </summary>
    /// <returns>The interface or null if the query fails.</returns>
    public static T GetWrappedResource<T>(CanvasDevice? canvasDevice, object wrapper) where T : class
    {
        CanvasDevice? canvasDevice_ = canvasDevice;
        object wrapper_ = wrapper;
        T result = GetWrappedResource<T>(canvasDevice_, wrapper_, dpi: default);
        return result;
    }
    /// <summary>
    /// Returns the native Direct2D resource wrapped by a Win2D CanvasBitmap, CanvasRenderTarget, or
    /// ICanvasImage as the COM interface T.
    /// </summary>
    /// <returns>The interface or null if the query fails.</returns>
    public static unsafe T GetWrappedResource<T>(
        CanvasDevice? canvasDevice, object wrapper, float dpi)
        where T : class
    {
        if (wrapper == null)
        {
            throw new ArgumentException(null, nameof(wrapper));
        }
        // Only interfaces marked ComImport are accepted; any other T throws InvalidCastException
        // naming the type, before any native call.
        var type = typeof(T);
        if (type.GetCustomAttribute<ComImportAttribute>(true) is null)
        {
            throw new InvalidCastException(type.FullName);
        }
        var wrapperKind = type.GetGuidType().GUID;
        nint ppResource = default;
        if (!QueryWrappedResource(
            canvasDevice, wrapper,
            dpi, &wrapperKind, (void**)&ppResource
        ).IsSuccess())
        {
            return default;
        }
        // Attach takes over the reference GetResource returned, so disposing resourceRef after
        // AsInterface releases it once.
        using (ObjectReference<IUnknownVftbl> resourceRef = ObjectReference<IUnknownVftbl>.Attach(ref ppResource))
        {
            return ((IObjectReference)resourceRef).AsInterface<T>();
        }
    }
    /// <summary>
    /// Gets a projection or creates one as needed.
    /// </summary>
    public static T GetOrCreateFromPtr<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicMethods |
        DynamicallyAccessedMemberTypes.NonPublicConstructors |
        DynamicallyAccessedMemberTypes.Interfaces)] T>(
        CanvasDevice? device, nint resource) where T : class, WinRT.IWinRTObject
    {
        CanvasDevice? canvasDevice_ = device;
        nint resource_ = resource;
        T result = GetOrCreateFromPtr<T>(canvasDevice_, resource_, dpi: default);
        return result;
    }
    /// <summary>
    /// Gets a projection or creates one as needed.
    /// </summary>
    public static T GetOrCreateFromPtr<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicMethods |
        DynamicallyAccessedMemberTypes.NonPublicConstructors |
        DynamicallyAccessedMemberTypes.Interfaces)] T>(
        nint resource) where T : class, WinRT.IWinRTObject
    {
        CanvasDevice? canvasDevice = default!;
        nint resource_ = resource;
        T result = GetOrCreateFromPtr<T>(canvasDevice, resource_, dpi: default);
        return result;
    }
    /// <summary>
    /// Gets a projection or creates one as needed.
    /// </summary>
    public static unsafe T GetOrCreateFromPtr<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicMethods |
        DynamicallyAccessedMemberTypes.NonPublicConstructors |
        DynamicallyAccessedMemberTypes.Interfaces)] T>(
        CanvasDevice? device, nint resource, float dpi) where T : class, WinRT.IWinRTObject
    {
        T result;
        using (var devicePtr = FromAbi(device))
        {
            // Without the cached handle no projection can be built, so null is returned and
            // resource is left untouched.
            ComInterfaceHandle* iid_ID2D1Resource = GetIID_ID2D1Resource();
            if (iid_ID2D1Resource == null)
            {
                result = default;
                return result;
            }
            nint proj = 0;
            if (iid_ID2D1Resource->GetOrCreate(
                (void*)(devicePtr?.ThisPtr ?? default),
                (void*)resource,
                dpi,
                (void**)&proj
            ).IsSuccess())
            {
                try
                {
                    // DisposeAbi in the finally block gives back the reference GetOrCreate handed
                    // out, leaving the projection to hold its own.
                    result = MarshalInspectable<T>.FromAbi(proj);
                }
                finally
                {
                    MarshalInspectable<T>.DisposeAbi(proj);
                }
            }
            else
            {
                result = default;
            }
        }
        return result;
    }
    /// <summary>
    /// Gets a projection or creates one as needed.
    /// </summary>
    public static T GetOrCreate<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicMethods |
        DynamicallyAccessedMemberTypes.NonPublicConstructors |
        DynamicallyAccessedMemberTypes.Interfaces)] T>(
        CanvasDevice? device, object resource) where T : class, WinRT.IWinRTObject
    {
        CanvasDevice? canvasDevice = device;
        object resource_ = resource;
        T result = GetOrCreate<T>(canvasDevice, resource_, dpi: default);
        return result;
    }
    /// <summary>
    /// Gets a projection or creates one as needed.
    /// </summary>
    public static T GetOrCreate<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicMethods |
        DynamicallyAccessedMemberTypes.NonPublicConstructors |
        DynamicallyAccessedMemberTypes.Interfaces)] T>(
        object resource) where T : class, WinRT.IWinRTObject
    {
        CanvasDevice? canvasDevice = default!;
        object resource_ = resource;
        T result = GetOrCreate<T>(canvasDevice, resource_, dpi: default);
        return result;
    }
    /// <summary>
    /// Gets a projection or creates one as needed.
    /// </summary>
    public static T GetOrCreate<[DynamicallyAccessedMembers(
        DynamicallyAccessedMemberTypes.PublicMethods |
        DynamicallyAccessedMemberTypes.NonPublicConstructors |
        DynamicallyAccessedMemberTypes.Interfaces)] T>(
        CanvasDevice? device, object resource, float dpi) where T : class, WinRT.IWinRTObject
    {
        if (resource is null)
        {
            return default!;
        }
        // The IUnknown pointer is counted here and released in finally after GetOrCreateFromPtr
        // returns, so the native object stays alive during the call.
        nint resource_ = Marshal.GetIUnknownForObject(
            resource
        );
        if (resource_ == default)
        {
            throw new InvalidCastException(resource.GetType().FullName);
        }
        try
        {
            return GetOrCreateFromPtr<T>(
                device,
                resource_,
                dpi: dpi
            );
        }
        finally
        {
            Marshal.Release(resource_);
        }
    }
}
