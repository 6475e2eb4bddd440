/*
 * Immutable record carrying one uState, compared by value through uState's Equals.
 */
using uCoreServices;

namespace Calretec.BusinessLogic;

public record ContextObjectChanged(uState state);
