/*
 * Sets up a block transform backed by the Windows CNG key storage API. The constructor derives the
 * key size and block settings from the source's hash size, opens a storage provider, and imports a
 * key blob into a key handle on that provider. Dispose releases both handles and sets them to
 * null, so calling it again does nothing.
 */
using System;
using System.Security.Cryptography;
using uStorage;

internal sealed partial class NativeSessionBase : IBlockTransform, IDisposable
{
    protected NCryptInterop.NCryptProviderHandle contextHandle;

    protected NCryptInterop.NCryptKeyHandle sessionHandle;

    protected int keySize;

    private int inputBlockSize;

    private int outputBlockSize;

    private byte[] inputBuffer;

    private byte[] outputBuffer;

    private bool finalized;

    /// <summary>
    /// Static, so this flag is shared by all instances rather than kept per session.
    /// </summary>
    private static bool firstUse = true;

    protected NativeSessionBase(bool encrypting, SourcePair2 source)
    {
        // The source is checked first, before any size is computed or any handle is opened.
        if (source == null)
        {
            throw new ArgumentNullException(StringLookup.ect(1614659124));
        }
        int hashSize = source.hwz().hsr();
        keySize = hmd(hashSize);
        afp(afp(hashSize, encrypting));
        afq(afq(hashSize, encrypting));
        NCryptInterop.ThrowOnError(NCryptInterop.NCryptOpenStorageProvider(out contextHandle, StringLookup.ect(1614659269), 0u));
        string blobType;
        byte[] array = __n036354b4ae67437390827fd5(source, out blobType);
        // The import uses the provider handle opened above, so the provider must be opened first.
        // The blob length passed is the returned array's own length.
        NCryptInterop.ThrowOnError(NCryptInterop.NCryptImportKey(contextHandle, IntPtr.Zero, blobType, IntPtr.Zero, out sessionHandle, array, array.Length, 64u));
    }

    public void Dispose()
    {
        if (contextHandle != null)
        {
            contextHandle.Dispose();
            contextHandle = null;
        }
        if (sessionHandle != null)
        {
            sessionHandle.Dispose();
            sessionHandle = null;
        }
    }
}
