/*
 * Wraps one PictureFile from uStorage.Data in an immutable positional record.
 */
using uStorage.Data;

namespace Calretec.BusinessLogic;

public record FacesRecognitionFileProcessed(PictureFile File);
