/*
 * Loads holidays from Data/holidays.xlsx under the application's startup folder into static
 * collections shared by the whole process. Init reads each worksheet row and keeps a row only if
 * its name is in a fixed set and its type is not excluded. It turns the type text into HolidayType
 * flags and files each holiday in one flat list and also in a bucket for its start year. After all
 * rows are read, each year's HolidayYear.Init merges paired entries into ranges. Holidays and
 * Years stay null until Init runs, and each later call replaces both.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Data;
using System.Windows.Forms;

using System.Drawing.Imaging;

using System.Xml.XPath;


using ExcelDataReader;

namespace Calretec.BusinessLogic.Holidays
{
    public class HolidayEngine
    {
        static List<Holiday> _holidays;
        public static List<Holiday> Holidays { get { return _holidays; } }

        static Dictionary<int, HolidayYear> _years;
        public static Dictionary<int, HolidayYear> Years { get { return _years; } }

        /// <summary>
        /// Exact names accepted from the name column. Matching is case-sensitive, so both spellings
        /// of World Youth Day are listed, and entries containing \r\n must match the line breaks in
        /// the cell.
        /// </summary>
        static HashSet<String> holidaysMap;

        static HolidayEngine()
        {
            holidaysMap = new HashSet<String>();
            holidaysMap.Add("New Year's Eve");
            holidaysMap.Add("Black Saturday");
            holidaysMap.Add("Rosh Hashanah");
            holidaysMap.Add("Three Kings Day");
            holidaysMap.Add("New Year's Day");
            holidaysMap.Add("Easter Monday");
            holidaysMap.Add("Araw ng Kagitingan");
            holidaysMap.Add("Good Friday");
            holidaysMap.Add("Maundy Thursday");
            holidaysMap.Add("Easter Sunday");
            holidaysMap.Add("Labor Day");
            holidaysMap.Add("Walang Pasok");
            holidaysMap.Add("Yom HaAtzma'ut");
            holidaysMap.Add("Cinco de Mayo");
            holidaysMap.Add("Eid al-Fitr");
            holidaysMap.Add("Constitution Day\r\n(Philippines)");
            holidaysMap.Add("Independence Day\r\n(Hong Kong)");
            holidaysMap.Add("Mother's Day");
            holidaysMap.Add("Purim");
            holidaysMap.Add("Yom Yerushalayim");
            holidaysMap.Add("Eid al-Adha");
            holidaysMap.Add("Filipino-American\r\nFriendship Day");
            holidaysMap.Add("World Youth Day on Earth");
            holidaysMap.Add("World Youth Day On Earth");
            
            holidaysMap.Add("Ninoy Aquino Day");
            holidaysMap.Add("National Bible Day");

            holidaysMap.Add("Day of Arafat");

            holidaysMap.Add("Yom Kippur");

            holidaysMap.Add("Christmas Day");
            holidaysMap.Add("Rizal Day");
            holidaysMap.Add("Thanksgiving Day");
        }

        public static void Init()
        {
            _holidays = new List<Holiday>();

            _years = new Dictionary<int, HolidayYear>();

            // FileMode.Open throws if the file is missing, and the exception leaves Init with the
            // empty collections it just created.
            using (var stream = new FileStream(Path.Combine(Application.StartupPath, "Data", "holidays.xlsx"), FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelReaderFactory.CreateOpenXmlReader(stream))
                {
                    // No header row is skipped explicitly; a header row passes only if its name
                    // cell is in the set.
                    while (reader.Read())
                    {
                        var date = reader.GetValue(0)?.ToString();
                        var ordinalDate = reader.GetValue(1)?.ToString();
                        var weekOfCalendarYear = reader.GetValue(2)?.ToString();
                        var month = reader.GetValue(3)?.ToString();
                        var dayOfMonth = reader.GetValue(4)?.ToString();
                        var name = reader.GetValue(5)?.ToString();
                        var description = reader.GetValue(6)?.ToString();
                        var type = reader.GetValue(7)?.ToString();
                        var color = reader.GetValue(8)?.ToString();


                        // The name check runs before the date is parsed, so rows with unlisted
                        // names never reach DateTime.Parse.
                        if(!holidaysMap.Contains(name)){
                            continue;
                        }

                        // Parsed with the current culture; a malformed date in an accepted row
                        // throws and stops the load.
                        var holidayDate = DateTime.Parse(date);
                        HolidayType Type = HolidayType.None;

                        // Exclusion comes first: a type containing Fixed Date is skipped even if
                        // it also names Philippine Holidays.
                        if(type.Contains("Fixed Date") || type.Contains("Alien Holidays"))
                            continue;

                        // The categories add up as flags, so a type of "Christian Holidays,
                        // Observances" gives Christian | Observance, and text matching none of
                        // them leaves HolidayType.None.
                        if(type.Contains("Philippine Holidays"))
                            Type |= HolidayType.National;

                        if(type.Contains("Christian Holidays"))
                            Type |= HolidayType.Christian;

                        if(type.Contains("Observances"))
                            Type |= HolidayType.Observance;

                        if(type.Contains("Hebrew Holidays"))
                            Type |= HolidayType.Hebrew;

                        var holiday = new Holiday()
                        {
                            Date = holidayDate,
                            Name = name,
                            Description = description,
                            Type = Type,
                        };

                        _holidays.Add(holiday);

                        if (!_years.ContainsKey(holiday.Date.Year))
                            _years.Add(holiday.Date.Year, new HolidayYear());

                        _years[holiday.Date.Year].Holidays.Add(holiday);
                    }
                }
            }

            // Runs only after every row is in its bucket, so each year's merge sees all of that
            // year's holidays.
            foreach(var year in _years)
                year.Value.Init();
        }
    }
}
