/*
 * COM declaration of the standard enumerator over the STATSTG entries of a structured-storage
 * element.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Calretec.Platform.Shell
{ 
    [ComImport]
    [Guid("0000000d-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATSTG
    {
        /// <summary>
        /// Returns the HRESULT, and pceltFetched tells how many of up to celt entries came back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint Next(uint celt, [MarshalAs(UnmanagedType.LPArray)] out ShellAPI.STATSTG[] rgelt, out uint pceltFetched);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Skip(uint celt);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Reset();

        IEnumSTATSTG Clone();
    }
}
