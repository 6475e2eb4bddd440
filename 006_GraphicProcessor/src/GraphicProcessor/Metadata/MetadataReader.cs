using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GraphicProcessor.Commands;
using GraphicProcessor.Exif;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using uCoreServices.FAL;
using XmpCore;

namespace GraphicProcessor;

/// <summary>
/// Reads a file's metadata with MetadataExtractor: every directory found, and the EXIF tags of
/// the main image (IFD0, the EXIF sub-IFD and GPS) that the tag table knows.
/// </summary>
public static class MetadataReader
{
    /// <summary>
    /// A stream MetadataExtractor can't read (an unknown format) gives FailedToRead and no
    /// directories; a read error of the stream itself is thrown. The first tag of an id wins.
    /// </summary>
    public static void ProcessMetaData(OperationState state)
    {
        try
        {
            state.Directories = ImageMetadataReader.ReadMetadata(state.ContentStream);
        }
        catch (ImageProcessingException)
        {
            state.Directories = Array.Empty<MetadataExtractor.Directory>();
            state.Result = ResultCode.FailedToRead;
            return;
        }

        ExifTagTable table = new ExifTagTable();
        HashSet<int> read = new HashSet<int>();
        foreach (MetadataExtractor.Directory directory in state.Directories.Where(d => d is ExifIfd0Directory || d is ExifSubIfdDirectory || d is GpsDirectory))
        {
            foreach (Tag tag in directory.Tags)
            {
                if (table[tag.Type] is ExifTag known && read.Add(tag.Type))
                {
                    state.ExifTags.Add(ReadTag(directory, known));
                }
            }
        }
        state.Result = ResultCode.Succesfull;
    }

    /// <summary>
    /// A coded value that TagsDescriptions has a table for comes back as its localized text;
    /// any other value as MetadataExtractor describes it (dates as "yyyy:MM:dd HH:mm:ss").
    /// </summary>
    private static ExifTag ReadTag(MetadataExtractor.Directory directory, ExifTag known)
    {
        if (ExifTagCollection.Descriptions.GetValues(known.Id) != null
            && directory.TryGetInt32(known.Id, out int code) && code >= 0 && code <= ushort.MaxValue)
        {
            return new ExifTag(known.Id, known.FieldName, known.Description, (ushort)code);
        }
        known.Value = directory.GetDescription(known.Id);
        return known;
    }

    /// <summary>
    /// Reads the XMP sidecar beside the file (same name, .xmp extension): rating, keywords
    /// (dc:subject), description (dc:description) and caption (dc:title). Null when there is no
    /// sidecar or it can't be parsed.
    /// </summary>
    public static MetaData_GeneralItem GetSidecarMetadata(FileInfoExt file)
    {
        string sidecarPath = Path.ChangeExtension(file.FullName, ".xmp");
        if (!File.Exists(sidecarPath))
        {
            return null;
        }

        try
        {
            string xml;
            lock (GraphicProcessor.Metadata.MetadataFileLock.Get(sidecarPath))
            {
                xml = File.ReadAllText(sidecarPath);
            }
            IXmpMeta xmp = XmpMetaFactory.ParseFromString(GraphicProcessor.Metadata.Metadata.RemoveBOM2(xml));

            MetaData_GeneralItem item = new MetaData_GeneralItem();
            if (xmp.DoesPropertyExist(XmpConstants.NsXmp, "Rating"))
            {
                item.Rating = xmp.GetPropertyInteger(XmpConstants.NsXmp, "Rating");
            }
            int keywords = xmp.DoesPropertyExist(XmpConstants.NsDC, "subject") ? xmp.CountArrayItems(XmpConstants.NsDC, "subject") : 0;
            for (int i = 1; i <= keywords; i++)
            {
                item.IPTC_Keywords.Add(xmp.GetArrayItem(XmpConstants.NsDC, "subject", i).Value);
            }
            if (xmp.DoesPropertyExist(XmpConstants.NsDC, "description"))
            {
                item.Description = xmp.GetLocalizedText(XmpConstants.NsDC, "description", null, XmpConstants.XDefault).Value;
            }
            if (xmp.DoesPropertyExist(XmpConstants.NsDC, "title"))
            {
                item.Caption = xmp.GetLocalizedText(XmpConstants.NsDC, "title", null, XmpConstants.XDefault).Value;
            }
            return item;
        }
        catch (XmpException)
        {
            return null;
        }
    }
}
