/*
 * Declares the device and storage kinds of the file-access layer, plus the interface that lists
 * the files and subdirectories of a directory.
 */
using System.Collections.Generic;

namespace uCoreServices.FAL
{
    public enum PortableDeviceType
    {
        Storage = 0,
        Camera = 1,
        AppleiPhone = 2,
        AppleiPad = 3,
        Phone = 4,
        iPod = 5,
        PortableDevice = 6,
        // The memory-card browser's drive icons (ucMCBrowser.IconOfDrive).
        BlueRay = 7,
        SD_Card = 8,
        USBDrive = 9,
    }

    /// <summary>
    /// Storage kinds start at one, so a zero value names none of them.
    /// </summary>
    public enum FALStorage
    {
        FileSystem = 1,
        NetworkShare = 2,
        AppleDevice = 3,
        iCloudPhotos = 4,
        Virtual = 5,
        /// <summary>A Windows portable device (camera, phone) read through the shell.</summary>
        WPD = 6
    }

    public interface IGraphicManager
    {
        /// <summary>
        /// Lists the files in the directory that match mask, reporting through progress.
        /// </summary>
        List<FileInfoExt> Run(DirectoryInfoExt directory, string mask, IO.FilesEnumerationProgress progress);
        List<DirectoryInfoExt> DirectoryGetSubdirectories(DirectoryInfoExt directory);
    }
}
