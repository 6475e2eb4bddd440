/*
 * Wraps one drive or device as a leaf node in the tree. The constructor stores the DriveInfoExt
 * and, for non-virtual storage, tries to load a 16×16 shell icon; any failure there is swallowed,
 * so the node is still created without an icon. The display name and collection type come straight
 * from the wrapped drive when they are asked for. The node never has child nodes or a backing
 * object.
 */
using uCoreServices.FAL;
using uCoreServices.TreeView;
using Microsoft.WindowsAPICodePack.Shell;
using PortableDeviceLib;
using System.Collections.Generic;
using System.Drawing;
using uCoreServices;
using uCoreServices.Logger;

namespace Calretec.UI
{
    /// <summary>
    /// Представляет логический диск в дереве дисков и устройств вида папок.
    /// </summary>
    public class DriveNode : ITreeNode, ITreeNodeDescriptor
    {
        /// <summary>
        /// Stays null for virtual storage, or when the shell lookup in the constructor throws.
        /// </summary>
        Bitmap icon;

        /// <summary>
        /// Физический накопитель, представленный этим узлом дерева.
        /// </summary>
        public DriveInfoExt Drive;

        public DriveNode(DriveInfoExt drive)
        {
            Drive = drive;

            // Virtual storage gets no shell lookup, so its icon stays null.
            if (drive.StorageType != FALStorage.Virtual) //not virtual drive
            {
                try
                {
                    // The shell object is disposed when the using block ends. The empty catch
                    // below means a name the shell cannot parse, or any other icon error, leaves
                    // the icon null instead of stopping construction.
                    using (var ish = ShellObject.FromParsingName(drive.DiskName))
                    {
                        ish.Thumbnail.CurrentSize = new System.Windows.Size(16, 16);
                        // IconOnly asks the shell for the item's icon, not a preview of its
                        // content.
                        ish.Thumbnail.FormatOption = ShellThumbnailFormatOption.IconOnly;
                        ish.Thumbnail.RetrievalOption = ShellThumbnailRetrievalOption.Default;
                        icon = ish.Thumbnail.SmallIcon.ToBitmap();
                    }
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// Возвращает букву корневого каталога представленного диска.
        /// </summary>
        public string DriveLetter
        {
            get
            {
                return Drive.RootPath;
            }
        }

        /// <summary>
        /// Возвращает метку тома для представленного диска.
        /// </summary>
        public string VolumeLabel
        {
            get
            {
                return Drive.VolumeLabel;
            }
        }

        public string GetName()
        {
            // A null or empty volume label falls back to the shared localized text below.
            if (!string.IsNullOrEmpty(VolumeLabel))
            {
                return VolumeLabel;
            }

            return uPhoto.TR.Tree.Memory_card;
        }

        public uTreeNodeKind GetNodeKind()
        {
            return uTreeNodeKind.NODE_DRIVE;
        }

        /// <summary>
        /// The checks run in order and the first match wins. Any other DeviceType, including one
        /// that was never set, maps to CollectionType.Drive.
        /// </summary>
        public CollectionType GetCollectionType()
        {
            if (Drive.DeviceType == PortableDeviceType.AppleiPad) return CollectionType.iPad;
            if (Drive.DeviceType == PortableDeviceType.PortableDevice) return CollectionType.Gadget;
            if (Drive.DeviceType == PortableDeviceType.iPod) return CollectionType.AppleiPod;
            if (Drive.DeviceType == PortableDeviceType.Camera) return CollectionType.Camera;

            return CollectionType.Drive;
        }

        /// <summary>
        /// No backing object exists for a drive node, so this always returns null.
        /// </summary>
        public Node_Base GetObject()
        {
            return null;
        }

        /// <summary>
        /// Returns a new empty list on every call, so the node shows as a leaf.
        /// </summary>
        public List<ITreeNode> GetNodes()
        {
            return new List<ITreeNode>();
        }
    }
}
