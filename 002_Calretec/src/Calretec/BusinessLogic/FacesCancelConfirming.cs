/*
 * Immutable record carrying only an untyped sender, compared by value.
 */
namespace Calretec.BusinessLogic;

public record FacesCancelConfirming(object sender);
