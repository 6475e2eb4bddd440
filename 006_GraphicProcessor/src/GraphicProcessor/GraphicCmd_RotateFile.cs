/*
 * Rotates an image file in the direction given in Input. It first checks that the file exists and
 * that its detected binary format is a key of BasicConstant.SupportedFormats, and either failed
 * check sets Result to FailedToRead.
 */
using System.Windows.Media.Imaging;
using GraphicProcessor.Commands;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uCoreServices.IO;
using uPhoto;

namespace GraphicProcessor;

public class GraphicCmd_RotateFile : CommandBase
{
    public class InputParams
    {
        public string   FilePath;
        public Rotation RotationDirection;
    }

    #region - fields -

    private InputParams _input;

    #endregion

    public InputParams Input
    {
        get => _input;
        set => _input = value;
    }

    internal override void Execute()
    {
        ApplyRotation(this);
    }

    /// <summary>
    /// Static so the checks can run on any command instance; after both pass, the whole command is
    /// handed to EmptyMarker.Rotate.
    /// </summary>
    internal static void ApplyRotation(GraphicCmd_RotateFile cmd)
    {
        if (!FileSystem.IsFileExists(cmd.Input.FilePath))
        {
            cmd.Result = ResultCode.FailedToRead;
            return;
        }

        BinaryFormat format = FAL.GetFileFormat(new FileInfoExt(cmd.Input.FilePath));
        if (!BasicConstant.SupportedFormats.ContainsKey(format))
        {
            cmd.Result = ResultCode.FailedToRead;
            return;
        }

        new EmptyMarker().Rotate(cmd);
    }
}
