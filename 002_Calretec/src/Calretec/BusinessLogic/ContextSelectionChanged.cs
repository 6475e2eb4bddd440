/*
 * Immutable record holding one uState; two instances match when their states are equal.
 */
using uCoreServices;

namespace Calretec.BusinessLogic;

public record ContextSelectionChanged(uState state);
