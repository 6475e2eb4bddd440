// Stand-in for Vanara.PInvoke.Shell32 (not served here; Vanara.PInvoke.Shared is): the Windows
// shell32 declarations the program calls, declared the same way.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Vanara.PInvoke
{
    public static partial class Shell32
    {
        /// <summary>Which association handlers SHAssocEnumHandlers lists.</summary>
        public enum ASSOC_FILTER
        {
            ASSOC_FILTER_NONE = 0x00000000,
            ASSOC_FILTER_RECOMMENDED = 0x00000001,
        }

        /// <summary>An application registered to open a file type.</summary>
        [ComImport]
        [Guid("F04061AC-1659-4a3f-A954-775AA57FC083")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IAssocHandler
        {
            void GetName([MarshalAs(UnmanagedType.LPWStr)] out string ppsz);

            void GetUIName([MarshalAs(UnmanagedType.LPWStr)] out string ppsz);

            void GetIconLocation([MarshalAs(UnmanagedType.LPWStr)] out string ppszPath, out int pIndex);

            [PreserveSig]
            HRESULT IsRecommended();

            void MakeDefault([MarshalAs(UnmanagedType.LPWStr)] string pszDescription);

            void Invoke(IDataObject pdo);

            void CreateInvoker(IDataObject pdo, out IntPtr ppInvoker);
        }

        [ComImport]
        [Guid("973810ae-9599-4b88-9e4d-6ee98c9552da")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IEnumAssocHandlers
        {
            [PreserveSig]
            HRESULT Next(uint celt, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 0)] IAssocHandler[] rgelt, out uint pceltFetched);
        }

        /// <summary>
        /// IShellItem declares no methods in this stub, so it can only be passed on to other calls,
        /// unlike Vanara's IShellItem, which declares the shell item's methods.
        /// </summary>
        [ComImport]
        [Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IShellItem
        {
        }

        [ComImport]
        [Guid("b63ea76d-1f85-456f-a19c-48159efa858b")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IShellItemArray
        {
            [PreserveSig]
            HRESULT BindToHandler(IntPtr pbc, in Guid bhid, in Guid riid, out IntPtr ppvOut);

            [PreserveSig]
            HRESULT GetPropertyStore(int flags, in Guid riid, out IntPtr ppv);

            [PreserveSig]
            HRESULT GetPropertyDescriptionList(IntPtr keyType, in Guid riid, out IntPtr ppv);

            [PreserveSig]
            HRESULT GetAttributes(int attribFlags, uint sfgaoMask, out uint psfgaoAttribs);

            uint GetCount();

            IShellItem GetItemAt(uint dwIndex);

            [PreserveSig]
            HRESULT EnumItems(out IntPtr ppenumShellItems);
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern HRESULT SHAssocEnumHandlers([MarshalAs(UnmanagedType.LPWStr)] string pszExtra, ASSOC_FILTER afFilter, out IEnumAssocHandlers ppEnumHandler);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern uint ExtractIconEx(string lpszFile, int nIconIndex, [Out] HICON[] phiconLarge, [Out] HICON[] phiconSmall, uint nIcons);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern HRESULT SHCreateItemFromParsingName([MarshalAs(UnmanagedType.LPWStr)] string pszPath, IBindCtx pbc, ref Guid riid, [MarshalAs(UnmanagedType.Interface, IidParameterIndex = 2)] ref object ppv);

        [DllImport("shell32.dll", EntryPoint = "SHCreateShellItemArrayFromShellItem")]
        private static extern HRESULT SHCreateShellItemArrayFromShellItemNative(IShellItem psi, in Guid riid, out IShellItemArray ppv);

        /// <summary>A shell item array holding the one item.</summary>
        public static HRESULT SHCreateShellItemArrayFromShellItem(IShellItem psi, out IShellItemArray ppv)
        {
            return SHCreateShellItemArrayFromShellItemNative(psi, typeof(IShellItemArray).GUID, out ppv);
        }
    }
}
