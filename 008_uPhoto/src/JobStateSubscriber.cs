/*
 * The static constructor subscribes handlers to job state, job completed and job started messages,
 * and sends only state changes through ObserveOnUI first.
 */
using System;
using Calretec.BusinessLogic;

internal sealed partial class JobStateSubscriber
{
    static JobStateSubscriber()
    {
        Messages.Instance.Observe<OnJobStateIsChanged>().ObserveOnUI().Subscribe(HandleJobStateChanged);
        Messages.Instance.Observe<OnJobIsCompleted>().Subscribe(HandleJobCompleted);
        Messages.Instance.Observe<OnJobIsStarted>().Subscribe(HandleJobStarted);
    }
}
