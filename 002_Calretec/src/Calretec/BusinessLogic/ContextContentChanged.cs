/*
 * Immutable record wrapping one uState; value equality defers to uState's own Equals.
 */
using uCoreServices;

namespace Calretec.BusinessLogic;

public record ContextContentChanged(uState state);
