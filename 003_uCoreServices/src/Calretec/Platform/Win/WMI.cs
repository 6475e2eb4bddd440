using System;
using Microsoft.Win32;

namespace Calretec.Platform.Win
{
    /// <summary>
    /// Machine identity as Windows keeps it.
    /// </summary>
    public static class WMI
    {
        /// <summary>
        /// The machine GUID Windows sets at install time (HKLM\SOFTWARE\Microsoft\Cryptography,
        /// MachineGuid); Guid.Empty where it can't be read.
        /// </summary>
        public static Guid GetMachineGuid()
        {
            try
            {
                using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var crypto = key.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    if (crypto?.GetValue("MachineGuid") is string value && Guid.TryParse(value, out Guid guid))
                    {
                        return guid;
                    }
                }
            }
            catch (Exception)
            {
            }
            return Guid.Empty;
        }
    }
}
