/*
 * Orders thumbnail objects by creation time, for sorting.
 */
using System;
using System.Collections.Generic;
using uCoreServices.Interfaces;
using uStorage;

internal sealed class ThumbDateComparer : Comparer<IThumbObject>
{
    public override int Compare(IThumbObject x, IThumbObject y)
    {
        // A null on either side counts as equal, rather than sorting nulls first.
        if (x == null)
        {
            return 0;
        }
        if (y == null)
        {
            return 0;
        }
        // Both items must implement ICalendarObject_2, because the as cast gives null otherwise.
        return DateTime.Compare((x as ICalendarObject_2).CreationTime, (y as ICalendarObject_2).CreationTime);
    }
}
