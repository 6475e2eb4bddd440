/*
 * Immutable record wrapping a string list; equality compares list references, not contents.
 */
using System.Collections.Generic;

namespace Calretec.BusinessLogic;

public record AppImportFilesRequestedDragDrop(List<string> files);
