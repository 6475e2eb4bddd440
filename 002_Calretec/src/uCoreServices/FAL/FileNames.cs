/*
 * Finds a file's MIME type from its extension in a fixed table. The lookup ignores case, so
 * "IMG.JPG" and "img.jpg" both give image/jpeg.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace uCoreServices.FAL
{
    /// <summary>
    /// File name helpers.
    /// </summary>
    public static class FileNames
    {
        /// <summary>
        /// The keys keep their leading dot because Path.GetExtension returns the extension with its
        /// dot.
        /// </summary>
        private static readonly Dictionary<string, string> mimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".jpe", "image/jpeg" },
            { ".png", "image/png" },
            { ".gif", "image/gif" },
            { ".bmp", "image/bmp" },
            { ".tif", "image/tiff" },
            { ".tiff", "image/tiff" },
            { ".webp", "image/webp" },
            { ".heic", "image/heic" },
            { ".heif", "image/heif" },
            { ".mp4", "video/mp4" },
            { ".mov", "video/quicktime" },
            { ".avi", "video/x-msvideo" },
            { ".pdf", "application/pdf" },
            { ".zip", "application/zip" },
        };

        /// <summary>
        /// The MIME type for a file name by its extension; an unknown or missing extension gives
        /// "application/octet-stream".
        /// </summary>
        public static string GetMIME(string fileName)
        {
            // A null name becomes empty. Only the last extension is read, so "a.tar.gz" gives
            // ".gz", and a name without one gives "". Neither is a key, so both fall back to
            // octet-stream.
            string ext = Path.GetExtension(fileName ?? string.Empty);
            return mimeTypes.TryGetValue(ext, out string mime) ? mime : "application/octet-stream";
        }
    }
}
