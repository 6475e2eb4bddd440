using System.Windows.Media.Imaging;
using GraphicProcessor.Metadata;

namespace GraphicProcessor;

/// <summary>
/// Rotates a photo without touching its pixels: the EXIF orientation marker is turned by the
/// requested rotation and the file is rewritten.
/// </summary>
internal sealed class EmptyMarker
{
    // Orientation after one clockwise quarter turn, indexed by orientation 1 to 8.
    private static readonly int[] quarterTurn = { 0, 6, 7, 8, 5, 2, 3, 4, 1 };

    public void Rotate(GraphicCmd_RotateFile cmd)
    {
        int turns = cmd.Input.RotationDirection switch
        {
            Rotation.Rotate90 => 1,
            Rotation.Rotate180 => 2,
            Rotation.Rotate270 => 3,
            _ => 0,
        };

        cmd.Result = MetadataFile.Rewrite(cmd.Input.FilePath, (writer, frame) =>
        {
            if (turns == 0)
            {
                return false;
            }
            int orientation = writer.GetOrientation();
            for (int i = 0; i < turns; i++)
            {
                orientation = quarterTurn[orientation];
            }
            writer.SetOrientation(orientation);
            return true;
        });
    }
}
