using System;

namespace uCoreServices.Interfaces
{
    public interface ICalendarObject_2
    {
        DateTime CreationTime { get; } // Newly Date added
    }
}
