/*
 * Checks small rules of the photo library against fixed inputs: the password length limit, the
 * distance between two GPS points, reading EXIF rationals, and mapping photos onto holidays. The
 * holiday test builds a year by hand and passes it minimal calendar items, so only dates and the
 * filter decide which photos each holiday gets.
 */
using System;
using System.Collections.Generic;
using Calretec.BusinessLogic.Holidays;
using GraphicProcessor;
using GraphicProcessor.Exif;
using uCoreServices;
using uCoreServices.Interfaces;
using Xunit;

namespace uPhoto.Tests.Core
{
	public class RulesTests
	{
		// The safes' password rule: 8 to 128 characters.
		[Theory]
		[InlineData(null, false)]
		[InlineData("abc1234", false)]
		[InlineData("abcd1234", true)]
		public void IsValidPasswordChecksLength(string password, bool valid)
		{
			// With the inline data, null and 7 characters fail, and 8 characters pass.
			Assert.Equal(valid, uCoreServices.Text.TextUtilities.IsValidPassword(password));
			// One character over the 128 limit fails on every run of the theory.
			Assert.False(uCoreServices.Text.TextUtilities.IsValidPassword(new string('a', 129)));
		}

		[Fact]
		public void GetDistanceGivesMetresBetweenTwoPlaces()
		{
			// Paris to London, about 344 km on the program's sphere.
			double metres = GPSDecimal.GetDistance(2.3522, 48.8566, -0.1278, 51.5074);
			Assert.InRange(metres, 343000, 345000);
		}

		[Fact]
		public void ExifRationalsReadAsDegreesAndText()
		{
			var gps = new GPSRational(new Rational(48, 1), new Rational(30, 1), new Rational(36, 1));
			// The value is worked out as 48 + 30/60 + 36/3600 = 48 + 0.5 + 0.01.
			Assert.Equal(48.51, gps.ToDouble());
			// A zero denominator reads as 0 rather than infinity.
			Assert.Equal(0.0, new Rational(5, 0).ToDouble());
			// The fraction is reduced, so 10/100 prints as 1/10.
			Assert.Equal("1/10", new Rational(10, 100).ToString());
			// The fraction 250/10 reduces to 25/1 and prints without a denominator.
			Assert.Equal("25", new Rational(250, 10).ToString());
			// The low 32 bits (7) are the numerator and the high 32 bits (3) the denominator,
			// compared to 6 digits.
			Assert.Equal(7.0 / 3.0, new Rational((3L << 32) | 7).ToDouble(), 6);
		}

		/// <summary>
		/// A minimal calendar item: only its creation time places it on a day.
		/// </summary>
		private sealed class Photo : ICalendarObject_2
		{
			public DateTime CreationTime { get; set; }
		}

		[Fact]
		public void HolidayMapGroupsPhotosOnTheDaysOfChosenHolidays()
		{
			var year = new HolidayYear();
			var christmas = new Holiday { Name = "Christmas Day", Date = new DateTime(2024, 12, 25), DateEnd = new DateTime(2024, 12, 26), Type = HolidayType.Christian };
			var purim = new Holiday { Name = "Purim", Date = new DateTime(2024, 3, 24), Type = HolidayType.Hebrew };
			year.Holidays.AddRange(new[] { christmas, purim });
			var onBoxingDay = new Photo { CreationTime = new DateTime(2024, 12, 26, 18, 0, 0) };
			var onPurim = new Photo { CreationTime = new DateTime(2024, 3, 24, 10, 0, 0) };
			var items = new List<ICalendarObject_2> { onBoxingDay, onPurim };

			// National, Hebrew and observance holidays are switched off, so only the Christian one
			// (Christmas) collects photos.
			var map = year.Map(items, new HolidayFilter { National = false, Hebrew = false, Observance = false });

			// DateEnd 26 December covers that whole day, so a photo at 18:00 on the 26th still
			// falls under Christmas.
			Assert.Equal(new[] { onBoxingDay }, map[christmas].Items);
			Assert.Empty(map[purim].Items);
			// With the text "purim" added, Christmas still has an entry in the map but gets no
			// photos.
			Assert.Empty(year.Map(items, new HolidayFilter { National = false, Hebrew = false, Observance = false }, "purim")[christmas].Items);
		}
	}
}
