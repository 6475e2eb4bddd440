/*
 * Immutable message record that carries a ThumbInfo and has no behavior.
 */
using uPhoto.Controls;

namespace Calretec.BusinessLogic;

public record InfoPanelAddFace(ThumbInfo pic);
