/*
 * Immutable record wrapping one IThumbObject; equality defers to that object's Equals.
 */
using uCoreServices.Interfaces;

namespace Calretec.BusinessLogic;

public record ContextSetEventReplacer(IThumbObject Thumbnail);
