/*
 * Derives key bytes with PBKDF2, using the platform Rfc2898DeriveBytes until it throws and
 * Pbkdf2Generator after that. A failure in construction or in GetBytes sets a shared flag, so
 * every later instance goes straight to the fallback. Reset is not supported.
 */
#pragma warning disable
using System;
using System.Security.Cryptography;

internal sealed class FallbackDeriveBytes : DeriveBytes
{
    /// <summary>
    /// Static and volatile so a failure seen on any thread or instance is visible to all; nothing
    /// clears it.
    /// </summary>
    private static volatile bool _platformFailed;
    private DeriveBytes _inner;
    private readonly byte[] _password;
    private readonly byte[] _salt;
    private readonly int _iterations;

    public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations)
    {
        _password = password;
        _salt = salt;
        _iterations = iterations;

        if (!_platformFailed)
        {
            try
            {
                _inner = new Rfc2898DeriveBytes(password, salt, iterations);
            }
            catch
            {
                _platformFailed = true;
            }
        }

        if (_inner == null)
        {
            _inner = new Pbkdf2Generator(password, salt, iterations);
        }
    }

    public override byte[] GetBytes(int cb)
    {
        byte[] result = null;

        if (!_platformFailed)
        {
            try
            {
                result = _inner.GetBytes(cb);
            }
            catch
            {
                _platformFailed = true;
            }
        }

        // Null when the platform was already flagged as failed or the call just threw; the
        // fallback is rebuilt from the stored inputs.
        if (result == null)
        {
            _inner = new Pbkdf2Generator(_password, _salt, _iterations);
            result = _inner.GetBytes(cb);
        }

        return result;
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }
}
