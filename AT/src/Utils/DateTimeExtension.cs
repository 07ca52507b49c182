using System;

namespace AT.Utils
{
	/// <summary>
	/// Provides additional extensions for date calculation.
	/// </summary>
	public static class DateTimeExtension
	{
		/// <summary>
		/// Adds a value equal to the specified number of months.
		/// </summary>
		/// <param name="dateTime">The original value.</param>
		/// <param name="months">Number of months to add.</param>
		/// <returns>Date and time calculated.</returns>
		public static DateTime AddMonths(DateTime dateTime, int months)
		{
			var result = dateTime.AddDays(1d);
			if (result.Day != 1)
			{
				return dateTime.AddMonths(months);
			}
			result = result.AddMonths(months);
			return result.AddDays(-1d);
		}

		/// <summary>
		/// Adds a value equal to the specified number of years.
		/// </summary>
		/// <param name="dateTime">The original value.</param>
		/// <param name="years">Number of years to add.</param>
		/// <returns>Date and time calculated.</returns>
		public static DateTime AddYears(DateTime dateTime, int years)
		{
			return AddMonths(dateTime, 12 * years);
		}

		/// <summary>
		/// Adds a value equal to the specified number of weeks.
		/// </summary>
		/// <param name="dateTime">The original value.</param>
		/// <param name="weeks">Number of weeks to add.</param>
		/// <returns>Date and time calculated.</returns>
		public static DateTime AddWeeks(DateTime dateTime, int weeks)
		{
			return dateTime.AddDays(weeks * 7);
		}

		/// <summary>
		/// Recognizes and returns the number of the day of the week.
		/// </summary>
		/// <param name="dayOfWeek"><see cref="DayOfWeek"/>and day of the week.</param>
		/// <returns>Number of the day of the week, starting with 1 for Monday.</returns>
		private static int ConvertToNumberOfTheDayOfTheWeek(DayOfWeek dayOfWeek)
		{
			switch (dayOfWeek)
			{
				case DayOfWeek.Monday:
					return 1;
				case DayOfWeek.Tuesday:
					return 2;
				case DayOfWeek.Wednesday:
					return 3;
				case DayOfWeek.Thursday:
					return 4;
				case DayOfWeek.Friday:
					return 5;
				case DayOfWeek.Saturday:
					return 6;
				case DayOfWeek.Sunday:
					return 7;
				default:
					throw new ArgumentOutOfRangeException("dayOfWeek");
			}
		}

		/// <summary>
		/// Sets date and time to the designated day of the week in relation to the indicated value.
		/// </summary>
		/// <param name="dateTime">The original value.</param>
		/// <param name="dayOfWeek">The day of the week to set.</param>
		/// <returns>Date and time calculated.</returns>
		public static DateTime Set(DateTime dateTime, DayOfWeek dayOfWeek)
		{
			return Set(dateTime, ConvertToNumberOfTheDayOfTheWeek(dayOfWeek));
		}

		/// <summary>
		/// Sets date and time to the designated day of the week in relation to the indicated value.
		/// </summary>
		/// <param name="dateTime">The original value.</param>
		/// <param name="numberOfTheDayOfTheWeek">The day of the week to set in the form of numbers, from 1 (Monday) to 7 (Sunday).</param>
		/// <returns>Date and time calculated.</returns>
		public static DateTime Set(DateTime dateTime, int numberOfTheDayOfTheWeek)
		{
			var recentDayOfTheWeek = ConvertToNumberOfTheDayOfTheWeek(dateTime.DayOfWeek);
			var difference = recentDayOfTheWeek > numberOfTheDayOfTheWeek
				? -(recentDayOfTheWeek - numberOfTheDayOfTheWeek)
				: numberOfTheDayOfTheWeek - recentDayOfTheWeek;
			if (difference == 0)
			{
				return dateTime;
			}
			return dateTime.AddDays(difference);
		}

		/// <summary>
		/// Determines if the value <paramref name="dateTime1"/> lies within the given tolerance of <paramref name="dateTime2"/>.
		/// </summary>
		/// <param name="dateTime1">The date whose distance is estimated from the baseline.</param>
		/// <param name="dateTime2">The base date from which the distance is estimated.</param>
		/// <param name="threshold">Maximum difference between the dates.</param>
		/// <returns>true, if the value <paramref name="dateTime1"/> is within the given tolerance according to <paramref name="dateTime2"/>, otherwise false.</returns>
		public static bool AreSynchronized(DateTime dateTime1, DateTime dateTime2, TimeSpan threshold)
		{
			return dateTime1.Ticks > dateTime2.Ticks
				? dateTime1.Ticks - dateTime2.Ticks <= threshold.Ticks
				: (dateTime1.Ticks >= dateTime2.Ticks) || ((dateTime2.Ticks - dateTime1.Ticks) <= threshold.Ticks);
		}
	}
}
