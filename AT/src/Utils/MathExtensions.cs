using System;

namespace AT.Utils
{
	/// <summary>
	/// Extensions for numeric operations.
	/// </summary>
	public static class MathExtensions
	{
		private static readonly decimal[] RoundPower10DecimalNegative =
		{
			1, 0.1M, .01M, .001M, .0001M, .00001M, .000001M, .0000001M, .00000001M, .000000001M, .0000000001M,
			.00000000001M, .000000000001M, .0000000000001M, .00000000000001M, .000000000000001M, .0000000000000001M,
			.00000000000000001M, .000000000000000001M, .0000000000000000001M, .00000000000000000001M, .000000000000000000001M,
			.0000000000000000000001M, .00000000000000000000001M, .000000000000000000000001M, .0000000000000000000000001M,
			.00000000000000000000000001M, .000000000000000000000000001M, .0000000000000000000000000001M
		};

		private static readonly decimal[] RoundPower10DecimalPositive =
		{
			1, 10, 100, 1000, 10000, 100000, 1000000, 10000000, 100000000, 1000000000, 10000000000,
			100000000000, 1000000000000, 10000000000000, 100000000000000, 1000000000000000,
			10000000000000000, 100000000000000000, 1000000000000000000, 10000000000000000000, 100000000000000000000M,
			1000000000000000000000M, 10000000000000000000000M, 100000000000000000000000M, 1000000000000000000000000M,
			10000000000000000000000000M, 100000000000000000000000000M, 1000000000000000000000000000M,
			10000000000000000000000000000M
		};

		/// <summary>
		/// Takes a value with an almost 9 digit decimal and returns a value with only number <paramref name="digits"/> numbers.
		/// For example, a value of 9.9999999 leaves only 7 digits, while the value of 1.2345678 leaves only 4 digits.
		/// </summary>
		/// <param name="val">The value to edit.</param>
		/// <param name="digits">Number of remaining digits.</param>
		/// <returns>Value with limited number of decimal places.</returns>
		public static decimal FloorTo9(decimal val, int digits)
		{
			var tmp = 1M;
			var c = PowerOf10(-digits);
			while (true)
			{
				if ((tmp - c) > val)
				{
					return tmp / 10.0M - c;
				}
				tmp *= 10.0M;
			}
		}

		/// <summary>
		/// Returns a value with the number of <paramref name="decimalPaces"/> numbers behind the decimal point.
		/// </summary>
		/// <param name="value">The value of the calculation.</param>
		/// <param name="decimalPaces">Number of numbers to display behind the decimal point.</param>
		/// <returns>Value with limited number of decimal places.</returns>
		public static decimal Floor(decimal value, int decimalPaces)
		{
			var multiplicator = PowerOf10(decimalPaces);
			value = value * multiplicator;
			value = decimal.Floor(value);
			value = value / multiplicator;
			return value;
		}

		/// <summary>
		/// Returns the value of the number by a given number of digits after the decimal point.
		/// </summary>
		/// <param name="value">Number that should be truncated.</param>
		/// <param name="digits">Number of numbers to display behind the decimal point.</param>
		/// <returns>Value with limited number of decimal places.</returns>
		public static decimal Ceiling(decimal value, int digits)
		{
			var multiplicator = PowerOf10(digits);
			value *= multiplicator;
			value = decimal.Ceiling(value);
			value /= multiplicator;
			return value;
		}

		/// <summary>
		/// Rounds to a given number of digits after the decimal point.
		/// </summary>
		/// <param name="value"><see cref="decimal"/> that should be rounded.</param>
		/// <param name="digits">Specifies the number of numbers to remain behind the decimal point.</param>
		/// <returns>Rounded value.</returns>
		public static decimal Round(decimal value, int digits)
		{
			if (Math.Abs(value) < new decimal(10000000000000000L))
			{
				var divisor = PowerOf10(digits);
				value *= divisor;
				var fraction = SplitFraction(ref value);
				if (Math.Abs(fraction) >= .5M)
				{
					value += (decimal)Math.Sign(fraction);
				}
				value /= divisor;
			}
			return value;
		}

		private static decimal SplitFraction(ref decimal value)
		{
			var truncated = Turncate(value);
			var fraction = value - truncated;
			value = truncated;
			return fraction;
		}

		/// <summary>
		/// Given a number, it removes the decimal point by truncating it.
		/// </summary>
		/// <param name="value">Number to truncate.</param>
		/// <returns><see cref="decimal"/> without decimal point.</returns>		
		public static decimal Turncate(decimal value)
		{
			if (value >= 0)
			{
				return decimal.Floor(value);
			}
			return decimal.Ceiling(value);
		}

		/// <summary>
		/// Returns 10 raised to the power of <paramref name="y"/>.
		/// </summary>
		/// <param name="y">Index (exponent).</param>
		/// <returns><see cref="decimal"/> of 10 to exponent <paramref name="y"/>.</returns>
		public static decimal PowerOf10(int y)
		{
			if (y < 0)
			{
				return RoundPower10DecimalNegative[-y];
			}
			return RoundPower10DecimalPositive[y];
		}
	}
}
