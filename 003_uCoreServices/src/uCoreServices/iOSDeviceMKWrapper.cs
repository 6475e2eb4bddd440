/*
 * Forwards each interface member to the RealDevice field, which the constructor leaves unset, so
 * it must be assigned before any member or event subscription is used. Events are implemented
 * explicitly and add or remove handlers directly on RealDevice's own events under a lock.
 * ReConnect logs failures rather than passing them to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices.Logger;

namespace uCoreServices
{
    /// <summary>
    /// This is our wrapper around the MK device. We can mock this
    /// </summary>
    public class iOSDeviceMKWrapper : IiOSDeviceMK
    {
        /// <summary>
        /// Public and replaceable; every forwarding member reads it at call time, but handlers
        /// already attached stay on the object that was assigned when they subscribed.
        /// </summary>
        public MK.MobileDevice.iTMDiPhone RealDevice;

        /// <summary>
        /// Guards only the event add and remove accessors; the other forwarding calls run without
        /// taking it.
        /// </summary>
        private Object sync = new Object();

        public iOSDeviceMKWrapper()
        { }

        #region IiOSDeviceMK Members

        /// <summary>
        /// Explicit implementation, so these events are reachable only through an IiOSDeviceMK
        /// reference, not through the class type.
        /// </summary>
        event MK.MobileDevice.ITMDConnectEventHandler IiOSDeviceMK.Disconnect
        {
            add
            {
                lock (sync)
                {
                    RealDevice.Disconnect += value;
                }
            }
            remove
            {
                lock (sync)
                {
                    RealDevice.Disconnect -= value;
                }
            }
        }

        event MK.MobileDevice.ITMDConnectEventHandler IiOSDeviceMK.Connect
        {
            add
            {
                lock (sync)
                {
                    RealDevice.Connect += value;
                }
            }
            remove
            {
                lock (sync)
                {
                    RealDevice.Connect -= value;
                }
            }
        }

        public string[] GetDirectories(string path)
        {
            return RealDevice.GetDirectories(path);
        }

        public string[] GetFiles(string path)
        {
            return RealDevice.GetFiles(path);
        }

        public Dictionary<string, string> GetFileInfo(string path)
        {
            return RealDevice.GetFileInfo(path);
        }

        /// <summary>
        /// Answers with the same RealDevice.Exists call that Exists uses, so both give the same
        /// result for a given path.
        /// </summary>
        public bool DirectoryExists(string path)
        {
            return RealDevice.Exists(path);
        }

        public ulong FileSize(string path)
        {
            return RealDevice.FileSize(path);
        }

        public bool Exists(string filename)
        {
            return RealDevice.Exists(filename);
        }

        public bool IsConnected
        {
            get { return RealDevice.IsConnected; }
        }

        public string DeviceName
        {
            get { return RealDevice.DeviceName; }
        }

        /// <summary>
        /// A failure is written to the log as two entries, a fixed message then the exception text,
        /// and is not rethrown; callers can read IsConnected afterwards to learn the outcome.
        /// </summary>
        public void ReConnect()
        {
            try { RealDevice.ReConnect(); }
            catch (Exception ex)
            {
                Logger.Logger.Append("Re-connect - new iTMDiPhone...");
                Logger.Logger.Append(ex.ToString());
            }
        }

        public string DeviceProductType
        {
            get { return RealDevice.DeviceProductType; }
        }

        public string DeviceSerial
        {
            get { return RealDevice.DeviceSerial; }
        }

        #endregion
    }
}
