/*
 * Stands in for a device that is never connected: every query returns an empty array, an empty
 * dictionary, false, zero or an empty string, and ReConnect does nothing. Code under test sees a
 * device with no content and no identity.
 */
using System;
using System.Collections.Generic;

namespace uCoreServices
{
    /// <summary>
    /// A Mock implementation
    /// </summary>
    public class MockiOSDeviceMK : IiOSDeviceMK
    {
        #region IiOSDeviceMK Members

        /// <summary>
        /// Declared only to satisfy the interface; nothing in this class raises either event, so
        /// subscribed handlers are never called.
        /// </summary>
        public event MK.MobileDevice.ITMDConnectEventHandler Connect;

        public event MK.MobileDevice.ITMDConnectEventHandler Disconnect;

        public string[] GetDirectories(string path)
        {
            return new string[0];
        }

        public string[] GetFiles(string path)
        {
            return new string[0];
        }

        public Dictionary<string, string> GetFileInfo(string path)
        {
            return new Dictionary<string, string>();
        }

        public bool DirectoryExists(string path)
        {
            return false;
        }

        public ulong FileSize(string path)
        {
            return 0;
        }

        public bool Exists(string filename)
        {
            return false;
        }

        /// <summary>
        /// Always false, and ReConnect below never changes it, so retry loops that wait for a
        /// connection will not succeed.
        /// </summary>
        public bool IsConnected
        {
            get { return false; }
        }

        public string DeviceName
        {
            get { return String.Empty; }
        }

        public void ReConnect()
        { }

        public string DeviceProductType
        {
            get { return String.Empty; }
        }

        public string DeviceSerial
        {
            get { return String.Empty; }
        }

        #endregion
    }
}
