/*
 * Message carrying a duplicates group whose photos should be shown.
 */
#nullable enable

namespace Calretec.BusinessLogic;

public record DuplicatesViewPhotos(DuplicatesItem Item);
