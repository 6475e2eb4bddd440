/*
 * Immutable positional record that carries a single PictureFile named Picture.
 */
using uStorage.Data;

namespace Calretec.BusinessLogic;

public record  DataFlowFileUpdated(PictureFile Picture);
