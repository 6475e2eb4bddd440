// Stand-in for DirectN (Direct2D/DirectX interop declarations; not served here): the COM
// interface the program names. No methods are declared because the program calls none.
using System.Runtime.InteropServices;

namespace DirectN
{
    /// <summary>Direct2D's ID2D1Bitmap1.</summary>
    [ComImport]
    [Guid("a898a84c-3873-4588-b08b-ebbf978df041")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Bitmap1
    {
    }
}
