/*
 * Immutable message record that carries a FaceViewModel and has no behavior.
 */
using uStorage.ViewModel;

namespace Calretec.BusinessLogic;

public record InfoPanelFaceMouseHover(FaceViewModel face);
