/*
 * Holds one year's holidays and matches calendar items against them. Init is called once the
 * year's list is complete and merges certain pairs of holidays into one entry with a date range.
 * Map filters the holidays by type flags and keyword, expands each one to every date it covers,
 * and then groups the given items under the holidays that fall on their creation date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using uCoreServices;
using uCoreServices.Interfaces;

namespace Calretec.BusinessLogic.Holidays
{
    public class HolidayYear
    {
        public List<Holiday> Holidays;

        internal HolidayYear()
        {
            Holidays = new List<Holiday>();
        }

        /// <summary>
        /// Each merge needs both entries in this year. The first entry is renamed and takes the
        /// second one's date as its end date.
        /// </summary>
        public void Init()
        {
            var thanksgiving = Holidays.FirstOrDefault(x => x.Name == "Thanksgiving Day");
            var undas = Holidays.FirstOrDefault(x => x.Name == "All Saints' Day");

            if (thanksgiving != null && undas != null)
            {
                thanksgiving.Name = "Thanksgiving Holiday";
                thanksgiving.DateEnd = undas.Date;

                // For the first two pairs, the entry that supplied the end date is then removed.
                Holidays.Remove(undas);
            }

            var holyWeek = Holidays.FirstOrDefault(x => x.Name == "Monday of Holy Week");
            var ramadan = Holidays.FirstOrDefault(x => x.Name == "Ramadan");

            if (holyWeek != null && ramadan != null)
            {
                holyWeek.Name = "Holy Week Holiday";
                holyWeek.DateEnd = ramadan.Date;

                Holidays.Remove(ramadan);
            }

            var neyda = Holidays.FirstOrDefault(x => x.Name == "Ninoy Aquino Day");
            // LastOrDefault uses the last matching Bible Day entry as the end date.
            var bibleDay = Holidays.LastOrDefault(x => x.Name == "National Bible Day");

            if (neyda != null && bibleDay != null)
            {
                neyda.Name = "Foundation Anniversary\r\nof Iglesia ni Cristo";
                neyda.DateEnd = bibleDay.Date;

                // This pair keeps the Bible Day entry and instead removes every Araw ng Kagitingan
                // entry.
                Holidays.RemoveAll(x => x.Name == "Araw ng Kagitingan");
            }
        }

        /// <summary>
        /// A holiday passes if any flag enabled in the filter is also set on it, so a
        /// HolidayType.None holiday never passes. The keyword then matches the name or the date's
        /// current-culture text, ignoring case.
        /// </summary>
        List<Holiday> _filterHolidays(HolidayFilter filter, string keyword)
        {
            return this.Holidays.Where(x => {
                    return (filter.National && x.National) || 
                        (filter.Christian && x.Christian) || 
                        (filter.Hebrew && x.Hebrew) || 
                        (filter.Observance && x.Observance);
                    }).Where(x => {

                        if(string.IsNullOrEmpty(keyword)) return true;
                        return x.Name.Contains(keyword, StringComparison.CurrentCultureIgnoreCase) || x.Date.ToString().Contains(keyword, StringComparison.CurrentCultureIgnoreCase) ;

                    }).ToList();
        }

        public Dictionary<Holiday, HolidayGroup> Map(List<ICalendarObject_2> items, HolidayFilter filter, string keyword = null)
        {
            // Every holiday gets an empty group, including holidays the filter drops. A group with
            // no matching items keeps a null Name and a default Date.
            var map = this.Holidays.ToDictionary(k => k, v => new HolidayGroup() { Items = new List<ICalendarObject_2>() });
            var holidaysOnDates = new Dictionary<DateTime, List<Holiday>>();

            foreach (var hol in _filterHolidays(filter, keyword))
            {
                if(!holidaysOnDates.ContainsKey(hol.Date))
                    holidaysOnDates.Add(hol.Date, new List<Holiday>());

                // Start of holiday
                holidaysOnDates[hol.Date].Add(hol);

                if(hol.DateEnd > DateTime.MinValue){
                    // Adds each following day up to DateEnd. For example, Nov 1 to Nov 3 gives
                    // TotalDays 2, so i runs 0 and 1 and adds Nov 2 and Nov 3.
                    for (int i = 0; i < (hol.DateEnd - hol.Date).TotalDays; i++)
                    {
                        var date = hol.Date.AddDays(i + 1);

                        if(!holidaysOnDates.ContainsKey(date))
                            holidaysOnDates.Add(date, new List<Holiday>());
                    
                        holidaysOnDates[date].Add(hol);
                    }
                }
            }
            
            foreach (var item in items)
            {
                // Only the date part of CreationTime is compared, and an item on a day covered by
                // two holidays joins both groups.
                if(holidaysOnDates.ContainsKey(item.CreationTime.Date))
                    holidaysOnDates[item.CreationTime.Date].ForEach(hol => {
                        map[hol].Items.Add(item);
                        map[hol].Date = hol.Date;
                        map[hol].Name = hol.Name;
                    });
            }
            

            map.Where(x => x.Value.Items.Count > 0).Select(x => x.Key).ToList().ForEach(x => Console.WriteLine(map[x].Name));
            return map;
        }
    }
}
