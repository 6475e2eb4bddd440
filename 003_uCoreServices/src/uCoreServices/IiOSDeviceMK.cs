/*
 * Abstracts the device calls the program uses: connect and disconnect events, directory and file
 * queries, connection state and device identity, so a mock can replace the real device.
 */
using System.Collections.Generic;

namespace uCoreServices {
    /// <summary>
    /// We wrap the mk device so that this can be mocked
    /// </summary>
    public interface IiOSDeviceMK {

        event MK.MobileDevice.ITMDConnectEventHandler Connect;
        event MK.MobileDevice.ITMDConnectEventHandler Disconnect;

        string[] GetDirectories(string path);
        string[] GetFiles(string path);

        Dictionary<string, string> GetFileInfo(string path);
        /// <summary>
        /// Implementations may answer this with the same check as Exists, so callers should not
        /// rely on it to tell a folder from a file.
        /// </summary>
        bool DirectoryExists(string path);
        ulong FileSize(string path);
        bool Exists(string filename);
        bool IsConnected { get; }
        string DeviceName { get; }
        void ReConnect();
        string DeviceProductType { get; }
        string DeviceSerial { get; }
    }
}
