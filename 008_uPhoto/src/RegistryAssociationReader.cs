/*
 * Reads association data from a key under HKEY_CLASSES_ROOT and reports it as text. The
 * constructor picks one of two key paths by bitness, opens that key read-only, then calls
 * ReadRegistry. ToString joins supportedNames and appends each entry from GetEntries. Dispose
 * releases the opened key.
 */
using System;
using System.Linq;
using Microsoft.Win32;

internal sealed partial class RegistryAssociationReader : IDisposable
{
    private string registryPath;

    private RegistryKey subKey;

    private string[] registeredNames;

    private string[] supportedNames;

    private string[] missingNames;

    public RegistryAssociationReader()
    {
        // A 32-bit process on a 64-bit OS takes the first path, and every other combination takes
        // the second.
        if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
        {
            registryPath = StringLookup.Get(1614618774);
        }
        else
        {
            registryPath = StringLookup.Get(1614618814);
        }

        // Opened read-only; OpenSubKey returns null when the key is absent, and Dispose skips
        // subKey then.
        subKey = Registry.ClassesRoot.OpenSubKey(registryPath, false);

        ReadRegistry();
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        var s = string.Empty;
        s += StringLookup.Get(1614619027);
        foreach (var v in supportedNames)
        {
            s += v + StringLookup.Get(1614648428);
        }

        if (supportedNames.Count() > 0)
        {
            // Drops the last character of s, only when at least one name was appended.
            s = s.Remove(s.Length - 1);
        }

        var comObjs = GetEntries();
        // With no entries one fixed text is appended. Otherwise a header is followed by each
        // entry's name and value.
        if (comObjs.Count() == 0)
        {
            s += StringLookup.Get(1614622289);
        }
        else
        {
            s += StringLookup.Get(1614622327);
            foreach (var v in comObjs)
            {
                s += StringLookup.Get(1614658245) + v.Name + StringLookup.Get(1614622246) + v.Value;
            }
        }

        return s;
    }

    public void Dispose()
    {
        subKey?.Dispose();
    }

    /// <summary>
    /// ToString reads only Name and Value; Kind is not used there.
    /// </summary>
    public struct RegistryEntry
    {
        public string Name;

        public string Value;

        public string Kind;
    }
}
