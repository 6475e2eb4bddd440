namespace GraphicProcessor;

/// <summary>
/// Writes only the caption of Metadata into the file (GraphicCmd_WriteMetadata limited to
/// MetadataFields.Caption).
/// </summary>
public class GraphicCmd_WriteCaption : GraphicCmd_WriteMetadata
{
    public GraphicCmd_WriteCaption()
    {
        Fields = MetadataFields.Caption;
    }
}

/// <summary>
/// Writes only the description of Metadata into the file (GraphicCmd_WriteMetadata limited to
/// MetadataFields.Description).
/// </summary>
public class GraphicCmd_WriteDescription : GraphicCmd_WriteMetadata
{
    public GraphicCmd_WriteDescription()
    {
        Fields = MetadataFields.Description;
    }
}
