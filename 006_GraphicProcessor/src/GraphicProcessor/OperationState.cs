using System.Collections.Generic;
using System.IO;
using GraphicProcessor.Commands;
using GraphicProcessor.Exif;
using uCoreServices.FAL;

namespace GraphicProcessor;

/// <summary>
/// One metadata read: the file and its open content stream going in; the reader's result, the
/// directories it found and the known EXIF tags coming out.
/// </summary>
public sealed class OperationState
{
    public FileInfoExt FileInfo;
    public Stream ContentStream;

    public ResultCode Result;
    public IReadOnlyList<MetadataExtractor.Directory> Directories;
    public List<ExifTag> ExifTags = new List<ExifTag>();
}
