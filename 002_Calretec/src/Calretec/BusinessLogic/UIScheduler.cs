/*
 * Holds one process-wide Reactive scheduler that posts work to a given SynchronizationContext, and
 * Initialize must run before Current is read.
 */
using System.Reactive.Concurrency;
using System.Threading;
using System;

namespace Calretec.BusinessLogic;

public static class UIScheduler
{
    private static IScheduler? _scheduler;

    public static void Initialize(SynchronizationContext context)
    {
        if (context == null)
            throw new ArgumentNullException(nameof(context));

        _scheduler = new SynchronizationContextScheduler(context);
    }

    /// <summary>
    /// Throws until Initialize has run, and each later Initialize call replaces the scheduler that
    /// Current returns.
    /// </summary>
    public static IScheduler Current =>
        _scheduler ?? throw new InvalidOperationException(
            "UIScheduler has not been initialized.");
}
