/*
 * Reads the sidecar metadata that belongs to a file through MetadataReader.GetSidecarMetadata and
 * copies its rating, IPTC keywords, description and caption into a fresh Output.Metadata item.
 */
using uCoreServices.FAL;
using GraphicProcessor.Commands;

namespace GraphicProcessor;

public class GraphicCmd_ReadMetadaSidecar : CommandBase
{
    public class InputParams
    {
        public string FilePath;
    }

    public class OutputObject
    {
        public MetaData_GeneralItem Metadata;
    }

    #region - fields -

    private InputParams     _input;
    private OutputObject    _output;

    #endregion

    #region - ctor -

    public GraphicCmd_ReadMetadaSidecar()
    {
        Output = new OutputObject();
    }

    #endregion

    public InputParams Input
    {
        get => _input;
        set => _input = value;
    }

    public OutputObject Output
    {
        get => _output;
        set => _output = value;
    }

    internal override void Execute()
    {
        // Result starts as FailedToRead and Output.Metadata as an empty item, so when no sidecar
        // is found (null) callers get an empty object rather than null.
        Result = ResultCode.FailedToRead;
        Output.Metadata = new MetaData_GeneralItem();

        MetaData_GeneralItem sidecarMetadata = MetadataReader.GetSidecarMetadata(new FileInfoExt(Input.FilePath));
        if (sidecarMetadata == null)
        {
            return;
        }

        // Only these four fields are copied; any other field of the sidecar item is dropped.
        Output.Metadata.Rating        = sidecarMetadata.Rating;
        Output.Metadata.IPTC_Keywords = sidecarMetadata.IPTC_Keywords;
        Output.Metadata.Description   = sidecarMetadata.Description;
        Output.Metadata.Caption       = sidecarMetadata.Caption;

        Result = ResultCode.Succesfull;
    }
}
