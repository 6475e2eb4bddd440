/*
 * Keeps the set of removable drives and portable devices shown in the tree, keyed by root path or
 * DiskName. Refresh rebuilds this set from the current system state and raises events for what
 * changed. It lists ready removable drives, then matches shell drives to portable devices by
 * friendly name and connects them. It then drops any key not seen in this pass and announces newly
 * added keys. A_DeviceEvent can also remove a node on its own when a connected device reports
 * removal.
 */
using Calretec.BusinessLogic.Commands;
using GraphicProcessor;
using Microsoft.WindowsAPICodePack.Shell;
using PortableDeviceLib;
using PortableDeviceLib.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.Logger;
using uCoreServices.TreeView;

namespace Calretec.UI
{
    /// <summary>
    /// Управляет состоянием источников изображений в дереве дисков и устройств вида папок.
    /// </summary>
    public class DrivesManager
    {
        /// <summary>
        /// Signature shared by the attach and remove events; it receives the affected node.
        /// </summary>
        public delegate void DeviceChangedDelegate(DriveNode node);

        /// <summary>
        /// Maps a removable drive's root path, or a portable device's DiskName, to its node.
        /// </summary>
        readonly Dictionary<string, DriveNode> drives;

        /// <summary>
        /// Возвращает словарь диск: узел дерева.
        /// </summary>
        public Dictionary<string, DriveNode> Drives
        {
            // Returns the live dictionary itself, so changes made through it affect this manager's
            // state.
            get
            {
                return drives;
            }
        }
        /// <summary>
        /// Set to 1 while Refresh runs. A second call made during that time returns at once without
        /// doing anything.
        /// </summary>
        volatile int arg;

        /// <summary>
        /// Событие возникает при удалении физического диска.
        /// </summary>
        public event DeviceChangedDelegate OnDeviceRemoved;

        /// <summary>
        /// Событие возникает при добавлении нового физического диска.
        /// </summary>
        public event DeviceChangedDelegate OnDeviceAttached;

        public DrivesManager()
        {
            drives = new Dictionary<string, DriveNode>();
        }

        /// <summary>
        /// Возвращает количество узлов дерева в данный момент.
        /// </summary>
        public int Count
        {
            get
            {
                return drives.Count;
            }
        }

        /// <summary>
        /// Устанавливает текущим набором физических дисков диски, подключённые к компьютеру в данный момент.
        /// </summary>
        public void Refresh()
        {
            // apr gathers every key found in this pass; acb gathers only the keys added to drives
            // in this pass.
            var apr = new List<string>();
            var acb = new List<string>();

            // Reentry guard; the finally block sets the flag back to 0 even if the body throws.
            if (arg == 1) return;
            arg = 1;

            try
            {
                // Only removable drives that report IsReady are considered; all other drive types
                // are ignored.
                foreach (var d in System.IO.DriveInfo.GetDrives())
                {
                    if (d.DriveType == DriveType.Removable)
                    {
                        if (d.IsReady)
                        {
                            // The key goes into apr before the add is tried, so a node that fails
                            // to build is not treated as removed.
                            apr.Add(d.RootDirectory.FullName);

                            if (!drives.ContainsKey(d.RootDirectory.FullName))
                            {
                                try
                                {
                                    drives.Add(d.RootDirectory.FullName, new DriveNode(new DriveInfoExt(d)));
                                    acb.Add(d.RootDirectory.FullName);
                                }
                                catch (Exception er)
                                {
                                    Logger.Append("FileSystem" + d.RootDirectory.FullName + ": " + er);
                                }
                            }
                        }
                    }
                }

                // The portable device list is refreshed before it is matched against the shell
                // drives below.
                PortableDevices.Refresh();

                var all = (CommandGetShellDrives)ShellCommandBase.RunCommand(new CommandGetShellDrives());

                PortableDevices.Devices.ForEach((PortableDevice a) =>
                {
                    a.BatteryLevelChanged += (object sender, PortableDeviceEventArgs e) =>
                       {   
                       };
                });

                foreach (var disk in all.Output.Objects)
                {
                    // A shell drive is paired with the first device whose FriendlyName equals the
                    // drive's Name; shell drives with no match are skipped.
                    PortableDevice a = PortableDevices.Devices.FirstOrDefault((d) =>
                    {
                        return d.FriendlyName == disk.Name;
                    });

                    if (a != null)
                    {
                        if (!a.IsConnected)
                        {
                            // The device is connected only when it is not already connected. The
                            // event handler is subscribed at that same moment, and A_DeviceEvent
                            // removes it again on removal.
                            a.ConnectToDevice("Calretec", 1f, 0f);
                            a.DeviceEvent += A_DeviceEvent;
                        }

                        var categories = a.DeviceCapabilities.FunctionalCategories.ToList();
                        bool gad = categories.Any((k) => k.FunctionalCategoryId == FunctionalCategoryID.FuctionalCategoryID_AUDIO);
                        bool har = categories.Any((k) => k.FunctionalCategoryId == FunctionalCategoryID.FuctionalCategoryID_STILL_IMAGE_CAPTURE);

                        DriveInfoExt dt = new DriveInfoExt(a.Model, a.SerialNumber, disk);

                        // Order sets priority: an audio category wins, then a model name
                        // containing "ipod" or "ipad" in any case, then still-image capture. For
                        // example, a device with both audio and still-image categories becomes
                        // PortableDevice. If none of these match, DeviceType keeps the value the
                        // DriveInfoExt constructor gave it.
                        if (gad) dt.DeviceType = PortableDeviceType.PortableDevice;
                        else if (a.Model.ToLower().Contains("ipod")) dt.DeviceType = PortableDeviceType.iPod;
                        else if (a.Model.ToLower().Contains("ipad")) dt.DeviceType = PortableDeviceType.AppleiPad;
                        else if (har) dt.DeviceType = PortableDeviceType.Camera;

                        apr.Add(dt.DiskName);

                        // A DiskName already present, whether from earlier or from another device
                        // in this pass, is not added again.
                        if (!drives.ContainsKey(dt.DiskName))
                        {
                            try
                            {
                                drives.Add(dt.DiskName, new DriveNode(dt));
                                acb.Add(dt.DiskName);
                            }
                            catch (Exception ex)
                            {
                                Logger.Append("PortableDevice" + dt.DiskName + ": " + ex);
                            }
                        }


                    }
                }

                try
                {
                    // ToList takes a copy of the keys, so entries can be removed inside the loop
                    // without breaking the enumeration.
                    foreach (var dr in drives.Keys.ToList())
                    {
                        // Each key has its own try block, so an exception in one event handler is
                        // logged and the other keys are still processed.
                        try
                        {
                            // A key not found in this pass is removed first and only then reported
                            // through OnDeviceRemoved.
                            if (!apr.Contains(dr))
                            {
                                var dh = drives[dr];
                                drives.Remove(dr);

                                OnDeviceRemoved?.Invoke(dh);
                            }

                            // Every acb key is also in apr, so an attach event is raised only for
                            // nodes that stayed in the dictionary.
                            if (acb.Contains(dr))
                            {
                                OnDeviceAttached?.Invoke(drives[dr]);
                            }
                        }
                        catch(Exception ex)
                        {
                            Logger.Append("DriveManager.Refres.Removed.Only" + dr + ": " + ex);
                        }
                    }
                }
                catch(Exception err)
                {
                    Logger.Append(err.ToString());
                    Logger.Append("Drives count:" + drives.Count);
                }
            }
            finally
            {
                arg = 0;
            }
        }

        /// <summary>
        /// Reacts to a removal event from a connected device. It unsubscribes from that device,
        /// finds the first node whose Drive.Serial equals the event's DeviceSerial, removes it, and
        /// raises OnDeviceRemoved.
        /// </summary>
        private void A_DeviceEvent(object sender, PortableDeviceEventArgs e)
        {
            if(e.EventType is PortableDeviceEventDeviceRemoved)
            {
                ((PortableDevice)sender).DeviceEvent -= A_DeviceEvent;

                var str = e.DeviceSerial;
                var fi = drives.FirstOrDefault((d)=> { return d.Value.Drive.Serial == str; });

                // If no node matches, FirstOrDefault returns a default pair whose Key is null, and
                // nothing is removed.
                if (!string.IsNullOrEmpty(fi.Key))
                {
                    drives.Remove(fi.Key);
                    OnDeviceRemoved?.Invoke(fi.Value);
                }
            }
        }

        /// <summary>
        /// Builds a new list from the current nodes on each call; later changes to drives do not
        /// affect a list already returned.
        /// </summary>
        public List<ITreeNode>GetNodes()
        {
            return drives.Values.Cast<ITreeNode>().ToList();
        }
    }
}
