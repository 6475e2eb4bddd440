/*
 * Immutable record carrying one imported Job, compared by value.
 */
using uCoreServices.Jobs;

namespace Calretec.BusinessLogic
{
    public record OnJobImportUpdate(Job ImportedJob);
}
