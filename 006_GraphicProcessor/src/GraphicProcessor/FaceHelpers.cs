using System.Collections.Generic;
using System.Linq;
using GraphicProcessor.Commands;
using GraphicProcessor.Metadata;
using uCoreServices.IO;

namespace GraphicProcessor;

/// <summary>
/// Writes a GraphicCmd_WriteMetadata into its file.
/// </summary>
internal static class FaceHelpers
{
    /// <summary>
    /// Writes the fields the command names from its Metadata; faces, when given, as MWG regions,
    /// their names added to the keywords when AddFaceNamesToKeywords is set. A missing file gives
    /// FileNotFound.
    /// </summary>
    internal static void WriteImageMetadata(GraphicCmd_WriteMetadata cmd)
    {
        if (!FileSystem.IsFileExists(cmd.FilePath))
        {
            cmd.Result = ResultCode.FileNotFound;
            return;
        }

        bool facesWritten = false;
        cmd.Result = MetadataFile.Rewrite(cmd.FilePath, (writer, frame) =>
        {
            MetaData_GeneralItem metadata = cmd.Metadata;
            if (cmd.Fields.HasFlag(MetadataFields.Rating))
            {
                writer.SetRating(metadata.Rating);
            }
            if (cmd.Fields.HasFlag(MetadataFields.Keywords))
            {
                List<string> keywords = new List<string>(metadata.IPTC_Keywords);
                if (cmd.AddFaceNamesToKeywords && cmd.Faces != null)
                {
                    keywords.AddRange(cmd.Faces.Select(f => f.Name).Where(n => !string.IsNullOrEmpty(n) && !keywords.Contains(n)).Distinct());
                }
                writer.SetKeywords(keywords);
            }
            if (cmd.Fields.HasFlag(MetadataFields.Caption))
            {
                writer.SetCaption(metadata.Caption);
            }
            if (cmd.Fields.HasFlag(MetadataFields.Description))
            {
                writer.SetDescription(metadata.Description);
            }
            if (cmd.Fields.HasFlag(MetadataFields.Faces) && cmd.Faces != null)
            {
                facesWritten = writer.SetFaces(cmd.Faces, frame.PixelWidth, frame.PixelHeight);
            }
            return true;
        });
        cmd.SetFacesWritten(facesWritten && cmd.Result == ResultCode.Succesfull);
    }
}
