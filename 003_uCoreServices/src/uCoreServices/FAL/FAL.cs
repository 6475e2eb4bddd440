using System;
using System.IO;
using System.Linq;
using System.Text;
using uCoreServices.Enumerations;

namespace uCoreServices.FAL
{
    /// <summary>
    /// File access layer: opens files and tells their format.
    /// </summary>
    public static class FAL
    {
        /// <summary>
        /// Opens the file for reading; other readers may open it at the same time.
        /// </summary>
        public static Stream GetFileStream(FileInfoExt file)
        {
            return new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// The format from the file's first bytes; when they name none, from its extension in
        /// BasicConstant.SupportedFormats; else Other. None when the file can't be read.
        /// </summary>
        public static BinaryFormat GetFileFormat(FileInfoExt file)
        {
            byte[] head = new byte[16];
            int read;
            try
            {
                using (Stream stream = GetFileStream(file))
                {
                    read = stream.Read(head, 0, head.Length);
                }
            }
            catch (Exception)
            {
                return BinaryFormat.None;
            }

            if (read >= 3 && head[0] == 0xFF && head[1] == 0xD8 && head[2] == 0xFF)
                return BinaryFormat.Jpeg;
            if (read >= 8 && head[0] == 0x89 && head[1] == (byte)'P' && head[2] == (byte)'N' && head[3] == (byte)'G')
                return BinaryFormat.Png;
            if (read >= 4 && Encoding.ASCII.GetString(head, 0, 4) == "GIF8")
                return BinaryFormat.Gif;
            if (read >= 2 && head[0] == (byte)'B' && head[1] == (byte)'M')
                return BinaryFormat.Bmp;
            if (read >= 4 && ((head[0] == (byte)'I' && head[1] == (byte)'I' && head[2] == 42 && head[3] == 0) || (head[0] == (byte)'M' && head[1] == (byte)'M' && head[2] == 0 && head[3] == 42)))
                return BinaryFormat.Tiff;
            if (read >= 4 && Encoding.ASCII.GetString(head, 0, 4) == "%PDF")
                return BinaryFormat.Pdf;
            if (read >= 12 && Encoding.ASCII.GetString(head, 4, 4) == "ftyp")
            {
                string brand = Encoding.ASCII.GetString(head, 8, 4);
                if (brand == "heic" || brand == "heix" || brand == "mif1" || brand == "msf1" || brand == "avif")
                    return BinaryFormat.HeifGroup;
                if (brand == "qt  ")
                    return BinaryFormat.Mov;
                return BinaryFormat.Mp4;
            }

            return GetFormatByExtension(Path.GetExtension(file.FullName));
        }

        /// <summary>The format whose extensions (BasicConstant.SupportedFormats) hold the extension; Other when none does.</summary>
        public static BinaryFormat GetFormatByExtension(string extension)
        {
            foreach (var entry in uPhoto.BasicConstant.SupportedFormats)
            {
                if (entry.Value.Any(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase)))
                {
                    return entry.Key;
                }
            }
            return BinaryFormat.Other;
        }

        /// <summary>
        /// The files of a folder (not of its subfolders) whose names match the mask; progress, when
        /// given, counts each file found.
        /// </summary>
        public static FileInfoExt[] DirectoryGetFilesByMask(DirectoryInfoExt directory, string mask, IO.FilesEnumerationProgress progress)
        {
            var files = Directory.GetFiles(directory.FullName, mask).Select(path => new FileInfoExt(path)).ToArray();
            if (progress != null)
            {
                progress.Add(files.Length);
                progress.Refresh();
            }
            return files;
        }

        /// <summary>The folders directly inside a folder.</summary>
        public static DirectoryInfoExt[] DirectoryGetSubdirectories(DirectoryInfoExt directory, IO.FilesEnumerationProgress progress)
        {
            return Directory.GetDirectories(directory.FullName).Select(path => new DirectoryInfoExt(path)).ToArray();
        }

        /// <summary>Copies a file into a folder under the given name, replacing a file of that name.</summary>
        public static void CopyFile(FileInfoExt source, string targetDirectory, string name)
        {
            File.Copy(source.FullName, Path.Combine(targetDirectory, name), true);
        }

        /// <summary>Moves a file into a folder under the given name.</summary>
        public static void MoveFile(string sourcePath, string targetDirectory, string name)
        {
            File.Move(sourcePath, Path.Combine(targetDirectory, name));
        }
    }
}
