/*
 * Message sent when the user asks to delete a duplicates group's photos.
 */
#nullable enable

namespace Calretec.BusinessLogic;

public record DuplicatesDeletePhotos(DuplicatesItem Item);
