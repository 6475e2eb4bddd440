using System;
using System.Collections.Generic;
using System.Management;
using Microsoft.Win32;

namespace Calretec.Platform.Win
{
    /// <summary>
    /// Machine identity and video hardware as Windows keeps them.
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

        /// <summary>
        /// The first video controller's memory as WMI reports it.
        /// </summary>
        public struct VideoControllerInfo
        {
            /// <summary>AdapterRAM of Win32_VideoController, in MB.</summary>
            public long FrameBufferMemorySize;
        }

        /// <summary>
        /// One "Property = value" line for each property WMI fills in for each video controller
        /// (Win32_VideoController); the first controller's memory comes back in videoController.
        /// No lines where WMI can't be read.
        /// </summary>
        public static List<string> GetVideoControllerInfo(out VideoControllerInfo videoController)
        {
            videoController = new VideoControllerInfo();
            List<string> lines = new List<string>();
            bool first = true;
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController"))
                {
                    foreach (ManagementBaseObject controller in searcher.Get())
                    {
                        if (first && controller["AdapterRAM"] != null)
                        {
                            videoController.FrameBufferMemorySize = Convert.ToInt64(controller["AdapterRAM"]) / (1024 * 1024);
                        }
                        first = false;
                        foreach (PropertyData property in controller.Properties)
                        {
                            if (property.Value != null)
                            {
                                lines.Add(property.Name + " = " + property.Value);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return lines;
        }
    }
}
