using System;
using GraphicProcessor.Commands;
using GraphicProcessor.Metadata;
using uCoreServices.IO;

namespace GraphicProcessor;

/// <summary>
/// Writes a photo's capture time (the metadata's EXIF_TimeDigitized, as the library holds it) into
/// its file's EXIF date taken.
/// </summary>
public class GraphicCmd_WriteDate : CommandBase
{
    public class InputParams
    {
        public string               FilePath;
        public MetaData_GeneralItem Metadata;
    }

    public InputParams Input { get; set; }

    internal override void Execute()
    {
        if (!FileSystem.IsFileExists(Input.FilePath))
        {
            Result = ResultCode.FileNotFound;
            return;
        }

        DateTime taken = Input.Metadata.EXIF_TimeDigitized;
        Result = MetadataFile.Rewrite(Input.FilePath, (writer, frame) =>
        {
            writer.SetDateTaken(taken);
            return true;
        });
    }
}
