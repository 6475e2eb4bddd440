/*
 * Reads UIScheduler.Current as soon as it is called, so Initialize must come first; notifications
 * then arrive through that context.
 */
using System.Reactive.Linq;
using System;

namespace Calretec.BusinessLogic;

public static class UISchedulerExtensions
{
    public static IObservable<T> ObserveOnUI<T>(
        this IObservable<T> source)
    {
        return source.ObserveOn(UIScheduler.Current);
    }
}
