/*
 * Immutable message record that wraps an ImportRequest and has no behavior.
 */
using Calretec.BusinessLogic.Import;

namespace Calretec.BusinessLogic
{
  public record ImportRequestRegular(ImportRequest Request);
}
