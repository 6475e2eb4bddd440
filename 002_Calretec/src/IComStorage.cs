/*
 * Managed declaration of a COM storage interface, imported by its interface GUID and called
 * through IUnknown vtable slots in the order the methods are declared. Reordering or removing a
 * member therefore makes calls land on the wrong native method. None of the methods use
 * PreserveSig, so a failing HRESULT is raised as an exception rather than returned, and results
 * come back through out parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

[ComImport]
[Guid("0000000b-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IComStorage
{
    void CreateStream(string name, uint mode, uint reserved1, uint reserved2, out IStream stream);

    void OpenStream(string name, nint reserved1, uint mode, uint reserved2, out IStream stream);

    void CreateStorage(string name, uint mode, uint reserved1, uint reserved2, out IComStorage storage);

    void OpenStorage(string name, IComStorage priority, uint mode, nint excludeNames, uint reserved, out IComStorage storage);

    /// <summary>
    /// SizeParamIndex = 0 makes the marshaller size the excludeIids array from excludeCount.
    /// </summary>
    void CopyStorageTo(uint excludeCount, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] Guid[] excludeIids, nint excludeNames, IComStorage destination);

    void MoveElementTo(string name, IComStorage destination, string newName, uint flags);

    void CommitChanges(uint commitFlags);

    void RevertChanges();

    void EnumElements(uint reserved1, nint reserved2, uint reserved3, out Calretec.Platform.Shell.IEnumSTATSTG enumerator);

    void DestroyElement(string name);

    void RenameElement(string oldName, string newName);

    void SetElementTimes(string name, in FILETIME created, in FILETIME accessed, in FILETIME modified);

    void SetStorageClass(Guid classId);

    void SetStateBits(uint stateBits, uint mask);

    void GetStatistics(out STATSTG statistics, uint statFlag);
}
