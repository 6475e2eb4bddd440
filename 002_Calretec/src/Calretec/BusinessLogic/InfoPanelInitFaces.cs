/*
 * Message record with no data, so all of its instances compare as equal.
 */
namespace Calretec.BusinessLogic;

public record InfoPanelInitFaces;
