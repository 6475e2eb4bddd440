/*
 * Owns a SecureString and disposes and releases it on Dispose.
 */
using System;
using System.Security;

internal sealed class SecureStringHolder : IByteBuffer, IDisposable
{
    private SecureString secureString = new SecureString();

    public void Dispose()
    {
        this.secureString.Dispose();
        this.secureString = null;
    }
}
