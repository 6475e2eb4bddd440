/*
 * Record that bundles a file, its ImportTaskMini and a PictureFile.
 */
using uCoreServices;
using uCoreServices.FAL;
using uStorage.Data;

namespace Calretec.BusinessLogic.FileImporter;


public record ImportFileBackground(FileInfoExt file, ImportTaskMini scope, PictureFile pic);
