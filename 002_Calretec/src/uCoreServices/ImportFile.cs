/*
 * Groups a file, its import scope and its picture into one value.
 */
using uCoreServices.FAL;
using uStorage.Data;

namespace uCoreServices;

/// <summary>
/// As a positional record, equality compares all three constructor values.
/// </summary>
public record ImportFile(FileInfoExt @file, ImportFilesScope scope, PictureFile pic);
