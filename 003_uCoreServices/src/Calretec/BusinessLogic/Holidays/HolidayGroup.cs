/*
 * Calendar items that fall on one holiday, together with that holiday's name and start date.
 */
using System;
using System.Collections.Generic;
using uCoreServices.Interfaces;

namespace Calretec.BusinessLogic.Holidays;

public class HolidayGroup
{
    public string Name;

    public List<ICalendarObject_2> Items;
    public DateTime Date;
}
