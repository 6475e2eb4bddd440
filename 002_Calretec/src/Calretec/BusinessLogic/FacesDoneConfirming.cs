/*
 * Same shape: one object sender, with record value equality on it.
 */
namespace Calretec.BusinessLogic;

public record FacesDoneConfirming(object sender);
