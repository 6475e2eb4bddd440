using System;

namespace GraphicProcessor;

/// <summary>
/// Which metadata a write puts into the file.
/// </summary>
[Flags]
public enum MetadataFields
{
    None = 0,
    Rating = 1,
    Keywords = 2,
    Caption = 4,
    Description = 8,
    Faces = 16,
    All = Rating | Keywords | Caption | Description | Faces,
}
