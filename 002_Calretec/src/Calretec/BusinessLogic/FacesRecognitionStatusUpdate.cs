/*
 * Bundles a text with four flags; nothing stops several being true together.
 */
namespace Calretec.BusinessLogic;

public record FacesRecognitionStatusUpdate(
  string Text,
  bool suspend,
  bool resume,
  bool processing,
  bool paused);
