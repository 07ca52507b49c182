/*
 * Combines several bound values into one enabled flag: false as soon as any value is a boolean
 * false, otherwise true; converting back is not supported.
 */
using System;
using System.Globalization;
using At.Application.Elf2Serwis.Converters;

namespace At.Application.Elf2Serwis.MultiConverters
{
	public class BoolToEnabledMultiConverter : BaseMultiConverter<BoolToEnabledMultiConverter>
	{
		public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			foreach (var value in values)
			{
				if (value is bool)
				{
					var checkValue = (bool) value;
					if (checkValue == false)
					{
						return false;
					}
				}
			}
			// An empty array, or one holding only non-boolean values such as null, also yields
			// true.
			return true;
		}

		public override object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
