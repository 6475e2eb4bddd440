/*
 * Immutable positional record that carries a single uState value named state.
 */
using uCoreServices;

namespace Calretec.BusinessLogic;

public record ContextViewPortChanged(uState state);
