/*
 * Immutable record carrying one completed Job, compared by value.
 */
using uCoreServices.Jobs;

namespace Calretec.BusinessLogic
{
    public record OnJobIsCompleted(Job CompletedJob);
}
