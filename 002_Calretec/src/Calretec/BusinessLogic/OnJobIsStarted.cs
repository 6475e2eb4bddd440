/*
 * Immutable record carrying one started Job, compared by value.
 */
using uCoreServices.Jobs;

namespace Calretec.BusinessLogic
{
    public record OnJobIsStarted(Job StartedJob);
}
