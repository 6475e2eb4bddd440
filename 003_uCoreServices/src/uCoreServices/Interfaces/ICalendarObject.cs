/*
 * An object spanning a date range from DtStart to DtEnd.
 */
using System;

namespace uCoreServices.Interfaces
{
    public interface ICalendarObject
    {
        DateTime DtStart { get; }
        DateTime DtEnd { get; }
    }
}
