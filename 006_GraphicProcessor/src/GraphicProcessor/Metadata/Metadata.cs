/*
 * Holds static lookup sets of EXIF tags and string keys, plus two string helpers. One cuts any
 * text before the first '<' of an XML string. The other turns a tag value into trimmed text,
 * decoding byte arrays and StringValue bytes as UTF-16 little-endian.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MetadataExtractor;

namespace GraphicProcessor.Metadata
{
    public class Metadata
    {
        private static HashSet<ExifTag> fieldsToExcludeForSave = new HashSet<ExifTag>
        {
            ExifTag.CustomRendered,
            ExifTag.ImageWidth,
            ExifTag.ImageLength,
        };

        private static readonly string[] knownKeys =
        {
            StringLookup.Get(-1156138725),
            StringLookup.Get(-1156144412),
            StringLookup.Get(-1156144626),
        };

        /// <summary>
        /// Ordinal comparison makes lookups in this set case-sensitive and culture-independent.
        /// </summary>
        private static readonly HashSet<string> knownKeySet = new HashSet<string>(StringComparer.Ordinal)
        {
            StringLookup.Get(-1156144621),
            StringLookup.Get(-1156144605),
            StringLookup.Get(-1156144459),
            StringLookup.Get(-1156144563),
            StringLookup.Get(-1156144531),
            StringLookup.Get(-1156144521),
        };

        internal static readonly string HeaderKey  = StringLookup.Get(-1156144739);
        internal static readonly string TrailerKey = StringLookup.Get(-1156144679);

        #region RemoveBOM2

        /// <summary>
        /// Removes the Byte-Order-Mark if present within a string.
        /// </summary>
        /// <param name="xml">The xml string</param>
        /// <returns>The xml string without the BOM</returns>
        public static string RemoveBOM2(string xml)
        {
            var closingBracketPosition = xml.IndexOf('<');
            if (closingBracketPosition > 0)
            {
                xml = xml[closingBracketPosition..];
            }

            return xml;

        }

        #endregion

        #region GetTagMetadataValue

        private static string GetTagMetadataValue(object tagValue)
        {
            if (tagValue == null)
            {
                return null;
            }

            // Check for byte array (Encoding.Unicode)
            byte[] bytes = null;
            // Raw byte arrays and StringValue bytes are decoded the same way; an empty array falls
            // through to ToString.
            if (tagValue is byte[] byteArray)
                bytes = byteArray;
            else if (tagValue is StringValue stringValue)
                bytes = stringValue.Bytes;

            // Trailing NUL terminators and whitespace are trimmed after decoding, so bytes 41 00
            // 42 00 00 00 give "AB".
            if (bytes != null && bytes.Length > 0)
            {
                // UTF-16 little-endian
                return Encoding.Unicode.GetString(bytes).TrimEnd('\0', ' ', '\t', '\r', '\n');
            }

            // Other values use their own ToString with the same trailing characters removed; an
            // empty byte[] ends up here and yields "System.Byte[]".
            return tagValue.ToString()?.TrimEnd('\0', ' ', '\t', '\r', '\n');
        }

        #endregion
    }
}
