/*
 * Holds one sender typed as object; equality defers to sender's Equals.
 */
namespace Calretec.BusinessLogic;

public record FacesDoneConfirmingCluster(object sender);
