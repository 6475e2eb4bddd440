/*
 * Record pairing the changed Job with an untyped args object.
 */
using uCoreServices.Jobs;

namespace Calretec.BusinessLogic
{
    public record OnJobStateIsChanged(Job ChangedJob, object args);
}
