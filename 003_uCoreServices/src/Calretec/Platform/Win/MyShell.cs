/*
 * Builds the shell's item ID list array (CIDA) as a memory stream for a set of files, and also
 * declares the NotifyInfos record used for shell change notifications. For each existing file,
 * shell32 creates an ID list, which is copied into a byte array; the arrays are then written
 * behind a table of offsets. The result is null when no listed file exists or packing fails.
 */
namespace Calretec.Platform.Win
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Runtime.InteropServices;

    using Calretec.Services;

    /// <summary>
    /// Holds a shell change notification kind and up to two item strings; the constructor starts
    /// both strings empty rather than null.
    /// </summary>
    public struct NotifyInfos
    {
        public ShellNotifications.SHCNE Notification;

        public string Item1;

        public string Item2;

        public NotifyInfos(ShellNotifications.SHCNE notification)
        {
            Notification = notification;
            Item1 = string.Empty;
            Item2 = string.Empty;
        }
    }

    public class Shell
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ILCreateFromPath(string path);
        [DllImport("shell32.dll")]
        public static extern void ILFree(IntPtr pidl);
        [DllImport("shell32.dll")]
        public static extern int ILGetSize(IntPtr pidl);

        public static MemoryStream CreateShellIDList(StringCollection filenames)
        {
            int i;
            var filenameList = new List<string>();
            MemoryStream dataStream = null;

            foreach (string filename in filenames)
            {
                if (File.Exists(filename))
                {
                    filenameList.Add(filename);
                }
            }
            if (filenameList.Count == 0)
            {
                return null;
            }

            i = 0;
            var pidls = new byte[filenameList.Count][];

            try
            {
                foreach (string filename in filenameList)
                {
                    // Each ID list is copied to managed memory and freed at once, so the stream
                    // holds no unmanaged pointers.
                    IntPtr pidl = ILCreateFromPath(filename);
                    int size = ILGetSize(pidl);
                    pidls[i] = new byte[size];
                    Marshal.Copy(pidl, pidls[i++], 0, size);
                    ILFree(pidl);
                }

                // The header holds the count, a parent offset and one offset per file, all 4-byte
                // ints, so the parent data starts at 4 × (count + 2); with two files the parent is
                // at 16 and the first file at 20.
                int offset = 4 * (filenameList.Count + 2);
                dataStream = new MemoryStream();
                var writer = new BinaryWriter(dataStream);

                // HIDA structure
                writer.Write(filenameList.Count);
                writer.Write(offset);

                offset += 4;
                foreach (byte[] pidl in pidls)
                {
                    writer.Write(offset);
                    offset += pidl.Length;
                }

                // This zero is the parent entry the first offset points to, written as 4 bytes
                // before the file ID lists.
                writer.Write(0);

                foreach (byte[] pidl in pidls)
                {
                    writer.Write(pidl);
                }
            }
            catch (Exception)
            {
                // Any failure discards the partial stream, so the caller gets null, as when no
                // file exists.
                dataStream = null;
            }

            return dataStream;
        }
    }
}
