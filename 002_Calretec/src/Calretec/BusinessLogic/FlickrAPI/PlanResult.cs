/*
 * Outcomes of preparing and of running a plan; each enum has None as its zero default.
 */
namespace Calretec.BusinessLogic.FlickrAPI
{
    public enum PlanExecutionResult : int
    {
        None,
        FailedAtLeastOnce,
        Succedeed,
        AbortedAtFirstRequest
    }

    public enum PlanPrepareResult : int
    {
        None,
        SetNotExistsOnFlickr,
        FailedToOpenSet,
        PlanIsPrepared
    }
}
