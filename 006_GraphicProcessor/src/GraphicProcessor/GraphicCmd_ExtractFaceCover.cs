using GraphicProcessor.Commands;
using uCoreServices.FAL;

namespace GraphicProcessor;

/// <summary>
/// Makes a person's cover from one face of a photo (FaceChips.BuildFaceCover) and stores it as
/// the person thumbnail Id; ThumbLength is the size of the stored JPEG.
/// </summary>
public class GraphicCmd_ExtractFaceCover : CommandBase
{
    public class InputParams
    {
        public FileInfoExt FilePath;
        public MetaData_GeneralItem MetaData;
        public MetaData_Face Face;
        public int Orientation;
        public int Id;
    }

    public class OutputObject
    {
        public long ThumbLength;
    }

    public InputParams Input;
    public OutputObject Output = new OutputObject();

    internal override void Execute()
    {
        FaceChips.BuildFaceCover(this);
    }
}
