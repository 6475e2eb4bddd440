/*
 * Static helpers that turn sizes, counts and date ranges into display text, pairing numbers with
 * singular or plural words from TR and templates from f.bg. The methods share no state, and
 * FormatDateRangeForCal takes month names from the current thread's culture.
 */
using System.Threading;
using System;
using uPhoto;

namespace uCoreServices.Text;

public class TextFormatter
{
	public TextFormatter()
	{
	}

	/// <summary>
	/// Units step by 1024: under 1024 it passes the raw count, then KB, MB and GB as float
	/// quotients; 1536 passes 1.5 with the KB word.
	/// </summary>
	public static string Format_FileSize(long length)
	{
		string result = string.Empty;
		if (length < 1024)
		{
			result = string.Format(f.bg(-767694076), length, TR.General.Numeric_bytes);
		}
		else if (length < 1048576)
		{
			result = string.Format(f.bg(-767693962), (float)length / 1024f, TR.General.Numeric_KB);
		}
		else if (length < 1073741824)
		{
			result = string.Format(f.bg(-767693962), (float)length / 1048576f, TR.General.Numeric_MB);
		}
		else
		{
			result = string.Format(f.bg(-767693962), (float)length / 1.0737418E+09f, TR.General.Numeric_GB);
		}
		return result;
	}

	public static string CutFileExtension(string name)
	{
		int num = name.LastIndexOf('.');
		// Because the test is num > 0, a name whose only dot is its first character, such as
		// ".profile", stays whole; "a.b.jpg" gives "a.b".
		if (num > 0)
		{
			return name.Substring(0, num);
		}
		return name;
	}

	public static string OneMultiple(int c, string one, string multiple)
	{
		// Only exactly 1 is singular; 0 and negative counts get the plural.
		if (c != 1)
		{
			return multiple;
		}
		return one;
	}

	public static string FormatItems(int c)
	{
		return string.Format(f.bg(-767693977), c, (c == 1) ? TR.Count.item : TR.Count.items);
	}

	public static string FormatPhotos(int c)
	{
		return string.Format(f.bg(-767694076), c, (c == 1) ? TR.Count.photo : TR.Count.photos);
	}

	public static string FormatPhotosSelected(int c)
	{
		return string.Format(f.bg(-767694076), c, (c == 1) ? TR.Count.photoSelected : TR.Count.photosSelected);
	}

	public static string FormatThumbs(int photos, int videos, int folders, int albums)
	{
		// Each positive count adds its text plus a separator; zero or negative counts add nothing.
		string text = ((photos > 0) ? (string.Format(f.bg(-767694076), photos, (photos == 1) ? TR.Count.Photo : TR.Count.Photos) + f.bg(-767695401)) : string.Empty);
		string text2 = ((videos > 0) ? (string.Format(f.bg(-767694076), videos, (videos == 1) ? TR.Count.Video : TR.Count.Videos) + f.bg(-767695401)) : string.Empty);
		string text3 = ((folders > 0) ? (string.Format(f.bg(-767694076), folders, (folders == 1) ? TR.Count.Folder : TR.Count.Folders) + f.bg(-767695401)) : string.Empty);
		string text4 = ((albums > 0) ? (string.Format(f.bg(-767694076), albums, (albums == 1) ? TR.Count.Album : TR.Count.Albums) + f.bg(-767695401)) : string.Empty);
		// Trimming spaces and commas at both ends removes a trailing separator built from them;
		// all counts zero give an empty string.
		return (text + text2 + text3 + text4).Trim().Trim(',')
			.Trim();
	}

	public static string FormatDateRangeForCal(DateTime from, DateTime to)
	{
		string result = string.Empty;
		System.Globalization.CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
		System.Globalization.GregorianCalendar gregorianCalendar = new System.Globalization.GregorianCalendar();
		// DateTime.MinValue marks an unset bound, and either bound being unset leaves the result
		// empty.
		if (from != DateTime.MinValue && to != DateTime.MinValue)
		{
			// A whole month runs from day 1 through the last day of to's month, e.g. day 1 to day
			// 30 of a 30-day month, and shows the month name with from's year.
			if (from.Month == to.Month && from.Day == 1 && to.Day == gregorianCalendar.GetDaysInMonth(to.Year, to.Month))
			{
				result = string.Format(f.bg(-767694076), currentCulture.DateTimeFormat.GetMonthName(from.Month), from.Year);
			}
			else if (from.Month == 1 && from.Day == 1 && to.Day == 31 && to.Month == 12)
			{
				result = string.Format(f.bg(-767695438), from.Year);
			}
			else if (from == to)
			{
				result = from.ToString(f.bg(-767693996));
			}
			else
			{
				result = string.Format(f.bg(-767694016), from.ToShortDateString(), to.ToShortDateString());
			}
		}
		return result;
	}

	public static string FormatDateRangeAlbum(DateTime from, DateTime to)
	{
		// Same day, same month, same year and different years each use their own templates,
		// checked in that order.
		if (from.Date == to.Date)
		{
			return from.ToString(f.bg(-767694151)) + f.bg(-767695401) + from.ToString(f.bg(-767694175));
		}
		if (from.Date.Year == to.Date.Year)
		{
			if (from.Date.Month == to.Date.Month)
			{
				return from.ToString(f.bg(-767694188)) + f.bg(-767693797) + from.ToString(f.bg(-767694175));
			}
			return string.Format(f.bg(-767694181), from.ToString(f.bg(-767694188)), to.ToString(f.bg(-767694188)), to.ToString(f.bg(-767694175)));
		}
		return string.Format(f.bg(-767694084), from.ToString(f.bg(-767694103)), to.ToString(f.bg(-767694103)));
	}
}
