/*
 * One holiday: its start date, an optional end date, name, description and a set of type flags,
 * each flag read back as a boolean.
 */
using System;

namespace Calretec.BusinessLogic.Holidays
{
    public class Holiday
    {
        public DateTime Date;
        /// <summary>
        /// Stays DateTime.MinValue for one-day holidays; Map expands a holiday into a range only
        /// when this is later than that.
        /// </summary>
        public DateTime DateEnd;
        public string Name;
        public string Description;

        public HolidayType Type;

        public bool National { get { return ((Type & HolidayType.National) == HolidayType.National); } }
        public bool Christian { get { return ((Type & HolidayType.Christian) == HolidayType.Christian); } }
        public bool Hebrew { get { return ((Type & HolidayType.Hebrew) == HolidayType.Hebrew); } }
        public bool Observance { get { return ((Type & HolidayType.Observance) == HolidayType.Observance); } }
    }
}
