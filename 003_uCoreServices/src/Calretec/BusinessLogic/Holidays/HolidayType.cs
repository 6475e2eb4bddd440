/*
 * Holiday categories as bit flags: distinct powers of two combine with |, and None is 0.
 */
using System;

namespace Calretec.BusinessLogic.Holidays;

[Flags]
public enum HolidayType
{
    None = 0,
    National = 1,
    Christian = 2,
    Hebrew = 4,
    Observance = 8
}
