/*
 * Immutable positional record that carries a single string named message.
 */
namespace Calretec.BusinessLogic;
public record DatabaseLoadFailed(string message);
