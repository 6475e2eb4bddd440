// Stand-in for MK.MobileDevice (an iPhone/iPad access library, not served by any registry).
// A device is not rebuilt: this plain stand-in never sees a device connected, so every
// query answers as for an absent device.
using System;
using System.Collections.Generic;

namespace MK.MobileDevice
{
    public delegate void ITMDConnectEventHandler(object sender, EventArgs args);

    public class iTMDiPhone
    {
        public event ITMDConnectEventHandler Connect;

        public event ITMDConnectEventHandler Disconnect;

        public bool IsConnected => false;

        public string DeviceName => null;

        public string DeviceProductType => null;

        public string DeviceSerial => null;

        public string[] GetDirectories(string path) => new string[0];

        public string[] GetFiles(string path) => new string[0];

        public Dictionary<string, string> GetFileInfo(string path) => new Dictionary<string, string>();

        public bool Exists(string path) => false;

        public ulong FileSize(string path) => 0;

        public void ReConnect()
        {
        }
    }
}
