/*
 * Carries a file path, metadata, faces and a field selection into FaceHelpers.WriteImageMetadata,
 * which receives the whole command.
 */
using System.Collections.Generic;
using GraphicProcessor.Commands;

namespace GraphicProcessor;

public class GraphicCmd_WriteMetadata : CommandBase
{
	public string               FilePath;
    public MetaData_GeneralItem Metadata;
    public List<MetaData_Face>  Faces;
    public bool                 AddFaceNamesToKeywords;
    /// <summary>
    /// Defaults to All, so every field is written unless the caller narrows it.
    /// </summary>
    public MetadataFields       Fields = MetadataFields.All;

    private bool _facesWritten = false;

    public bool FacesWritten => _facesWritten;

    /// <summary>
    /// FacesWritten starts false and is read-only outside the assembly; only this internal setter
    /// changes it.
    /// </summary>
    internal void SetFacesWritten(bool value)
    {
        _facesWritten = value;
    }

    internal override void Execute()
    {
        // Result is Succesfull before the write; any other outcome depends on the helper changing
        // it.
        Result = ResultCode.Succesfull;
        FaceHelpers.WriteImageMetadata (this);
    }
}
