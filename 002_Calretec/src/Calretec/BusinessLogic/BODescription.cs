using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using static Calretec.BusinessLogic.BOSearchConsts;

namespace Calretec.BusinessLogic
{
    //Пример для названия отдельных групп в медиатеке
    // 2018-06-27 — 2018-06-28 
    // 2018-06-29 
    // Odessa
    // Milano
    // Novosibirsk
    // 2000
    public class BODescription
    {
        //Получить информацию о местах + дате в выборке
        public static GroupInfo GroupFromFilesList(List<PictureFile> files)
        {
            //Находим минимальную и максимальную дату
            DateTime min = DateTime.MaxValue;
            // Starting from the extremes means the first file sets both bounds; with an empty list
            // they stay reversed.
            DateTime max = DateTime.MinValue;
            foreach (PictureFile o in files)
            {
                DateTime d = o.CreationTime;
                if (d < min)
                {
                    min = d;
                }
                if (d > max)
                {
                    max = d;
                }
            }

            //Получаем заголовок для работы
            GroupInfo menuItem = new GroupInfo();
            //Проверяем что у нас даты совпадают
            if (max.Date == min.Date)
            {
                // Compares only the day part, so files taken at different times on one day get a
                // single date.
                menuItem.Date = GetDateCaption(min);
            }
            else
            {
                string minDateCaption = GetDateCaption(min);
                string maxDateCaption = GetDateCaption(max);

                // Different days give a range, e.g. "June 27 — June 28".
                menuItem.Date = minDateCaption + DASH_SEARCH_PATTERN + maxDateCaption;
            }

            //Анализируем местоположения и заполняем заголовки группы
            GetLocationCaption(files, min, menuItem);

            return menuItem;
        }

        /// <summary>
        /// Fills Name, Date and Location from the place fields the files share; a caller's date
        /// range in Date stays unless a branch below sets Date.
        /// </summary>
        public static GroupInfo GetLocationCaption(List<PictureFile> files, DateTime date, GroupInfo group)
        {
            //Запрашиваем координаты в БД
            List<Location> coords;
            using (DBSessionRead dbr = new DBSessionRead(DB.DBInstance))
            {
                List<Location> list = DB.DBInstance.Executor.Geo_Get(files);

                // Only locations whose keywords carry the map sign take part in the caption.
                List<Location> forksquare = list.Where(p => p.IPTC.ToString().Contains(PA_FORK_SQUARE_MAP_SIGN)).ToList();
                coords = forksquare;
            }

            string subLoc = null;
            // Each field uses two flags: the "Common" flag means any file had a value, and the
            // string is null before the first value, that value while all files agree, and empty
            // once two values differ.
            bool subLocCommon = false;
            string city = null;
            bool cityCommon = false;
            string prov = null;
            bool provCommon = false;
            //Список уникальных названий
            HashSet<string> subLocList = new HashSet<string>();
            // Despite its name this set collects city names.
            HashSet<string> provincesList = new HashSet<string>();

            // Name and Location start empty, so a field that no branch sets stays empty rather
            // than keeping an old value; Date keeps the caller's range.
            group.Name = group.Location = string.Empty;
            //Анализируем идентичные адреса в этих файлах
            for (int i = 0; i < coords.Count; i++)
            {
                string sl = coords[i].IPTC.SubLocation;
                string ci = coords[i].IPTC.City;
                string pr = coords[i].IPTC.ProvinceState;

                if (!string.IsNullOrEmpty(sl))
                {
                    subLocCommon = true;
                    subLocList.Add(sl);
                    if (subLoc == null)
                    {
                        subLoc = sl;
                    }
                    else if (subLoc != sl)
                    {
                        subLoc = string.Empty;
                    }
                }

                if (!string.IsNullOrEmpty(ci))
                {
                    cityCommon = true;
                    provincesList.Add(ci);
                    if (city == null)
                    {
                        city = ci;
                    }
                    else if (city != ci)
                    {
                        city = string.Empty;
                    }
                }

                if (!string.IsNullOrEmpty(pr))
                {
                    provCommon = true;
                    if (prov == null)
                    {
                        prov = pr;
                    }
                    else if (prov != pr)
                    {
                        prov = string.Empty;
                    }
                }

            }

            //Здесь начинается как конструктор заголовка для этого случая
            //Все пустые заголовки не подходят, это существует только дата
            if (!cityCommon && !provCommon && !subLocCommon)
            {
                // No place data at all: the caption is the date alone.
                group.Name = GetDateCaption(date);
            }

            //Упоминания только в местоположении, плохие данные. Дату и заголовок
            else if ((!cityCommon && !provCommon) & subLocCommon)
            {
                group.Name = GetDateCaption(date);
                // Only sublocations known: one shared street area is shown, otherwise the list of
                // distinct ones.
                group.Location = subLoc != string.Empty ? subLoc : ListString(subLocList);
            }
            //Упоминание в городе и провинции
            else if (provCommon && cityCommon && !subLocCommon)
            {
                group.Name = GetDateCaption(date);
                if (prov != string.Empty && city != string.Empty)
                {
                    // Shared city and province read as "city, province"; if either differs, the
                    // distinct cities are listed instead.
                    group.Location = ListString(city, prov);
                }
                else
                {
                    group.Location = ListString(provincesList);
                }
            }
            //Заполняем все имена + дату + все возможные локация при однообразных результатах
            else if (subLoc != string.Empty && city != string.Empty && prov != string.Empty)
            {
                // All three fields agree, so the street area becomes the title and the date moves
                // to Date.
                group.Name = subLoc;
                group.Date = GetDateCaption(date);
                group.Location = ListString(city, prov);
            }
            //Все совпадает кроме улицы
            else if (city != string.Empty && prov != string.Empty)
            {
                // City and province agree but streets differ: the title is "city, province" and
                // the streets are listed.
                group.Name = ListString(city, prov);
                group.Date = GetDateCaption(date);
                group.Location = ListString(subLocList);
            }
            else
            {
                group.Name = GetDateCaption(date);
                group.Location = ListString(provincesList);
            }


            return group;
        }

        public static string GetDateCaption(DateTime date)
        {
            // MinValue marks a missing date and gives an empty caption.
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }

            //Англоговорящий формат
            if (Thread.CurrentThread.CurrentCulture.Name == COUNTRY_CODE)
            {
                //Если дата в текущем году - то год в заголовке не нужен
                if (date.Date.Year == DateTime.Now.Year)
                {
                    // The year is left out for dates in the current year.
                    return date.ToString(ENG_DATE_MONTH_DAY);
                }

                return date.ToString(ENG_DATE_MONTH_DAY_YEAR);

            }

            if (date.Date.Year == DateTime.Now.Year)
            {
                return date.ToString(ENG_DATE_DAY_MONTH);
            }

            return date.ToString(INTERN_DATE_DAY_MONTH_YEAR);
        }

        #region Внутренние функции для заголовков

        //Построить строку из двух частей через разделитель
        private static string ListString(string a, string b)
        {
            // Trims both parts and leaves out an empty one, so no delimiter dangles, e.g.
            // ("Odessa", null) gives "Odessa".
            string sa = a != null ? a.Trim() : string.Empty;
            string sb = b != null ? b.Trim() : string.Empty;
            if (!string.IsNullOrEmpty(sa) && !string.IsNullOrEmpty(sb))
            {
                return sa + COUNTRY_FORM_DELIMITER + sb;
            }
            if (string.IsNullOrEmpty(sa) && !string.IsNullOrEmpty(sb))
            {
                return sb;
            }
            if (!string.IsNullOrEmpty(sa) && string.IsNullOrEmpty(sb))
            {
                return sa;
            }
            return string.Empty;
        }

        /// <summary>
        /// Соединяет уникальные названия через разделители, показывая не более 5 мест
        /// </summary>
        private static string ListString(IEnumerable<string> list)
        {
            // A HashSet is already distinct, so it is only copied.
            var cities = list is HashSet<string> ? list.ToList() : list.Distinct().ToList();

            if (cities.Count == 0)
            {
                return string.Empty;
            }

            if (cities.Count == 1)
            {
                return cities[0];
            }


            if (cities.Count <= 5)
            {
                // Up to five names are joined with the delimiter and the last one with the middle
                // delimiter, e.g. "A, B and C".
                return string.Join(COUNTRY_FORM_DELIMITER, cities.Take(cities.Count - 1))
                       + MIDDLE_FORM_DELIMITER + cities[cities.Count - 1];
            }

            // Seven names show the first five followed by " and 2 more".
            return string.Join(COUNTRY_FORM_DELIMITER, cities.Take(5)) + $" and {cities.Count - 5} more";
        }

        #endregion
    }
}
