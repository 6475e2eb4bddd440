// Stand-in for PortableDeviceLib (Windows Portable Devices access; not served here): a device
// library, so a plain stand-in whose device list is always empty.
using System;
using System.Collections.Generic;
using PortableDeviceLib.Model;

namespace PortableDeviceLib
{
    /// <summary>The portable devices connected to the computer: none here.</summary>
    public static class PortableDevices
    {
        private static readonly List<PortableDevice> devices = new List<PortableDevice>();

        public static List<PortableDevice> Devices => devices;

        /// <summary>Re-reads the connected devices; the stand-in finds none.</summary>
        public static void Refresh()
        {
            devices.Clear();
        }
    }

    public class PortableDevice
    {
        public string FriendlyName { get; protected set; } = string.Empty;
        public string Model { get; protected set; } = string.Empty;
        public string SerialNumber { get; protected set; } = string.Empty;
        public bool IsConnected { get; private set; }
        public DeviceCapabilities DeviceCapabilities { get; } = new DeviceCapabilities();

        public event EventHandler<PortableDeviceEventArgs> BatteryLevelChanged;
        public event EventHandler<PortableDeviceEventArgs> DeviceEvent;

        public void ConnectToDevice(string appName, float majorVersion, float minorVersion)
        {
            IsConnected = true;
        }
    }

    public class PortableDeviceEventArgs : EventArgs
    {
        public PortableDeviceEventArgs(PortableDeviceEventType eventType, string deviceSerial)
        {
            EventType = eventType;
            DeviceSerial = deviceSerial;
        }

        public PortableDeviceEventType EventType { get; }
        public string DeviceSerial { get; }
    }

    /// <summary>Kinds of device event.</summary>
    public abstract class PortableDeviceEventType
    {
    }

    public sealed class PortableDeviceEventDeviceRemoved : PortableDeviceEventType
    {
    }
}

namespace PortableDeviceLib.Model
{
    public class DeviceCapabilities
    {
        public IEnumerable<FunctionalCategory> FunctionalCategories { get; } = new List<FunctionalCategory>();
    }

    public class FunctionalCategory
    {
        public FunctionalCategory(Guid functionalCategoryId)
        {
            FunctionalCategoryId = functionalCategoryId;
        }

        public Guid FunctionalCategoryId { get; }
    }

    /// <summary>The WPD functional category ids (names as the library spells them).</summary>
    public static class FunctionalCategoryID
    {
        public static readonly Guid FuctionalCategoryID_AUDIO = new Guid("3F2A1919-C7C2-4A00-855D-F57CF06DEBBB");
        public static readonly Guid FuctionalCategoryID_STILL_IMAGE_CAPTURE = new Guid("613CA327-AB93-4900-B4FA-895BB5874B79");
    }
}
