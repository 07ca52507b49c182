/*
 * Combines bound values into the inverse flag: true when any value is a boolean false, otherwise
 * false; converting back is not supported.
 */
using System;
using System.Globalization;
using At.Application.Elf2Serwis.Converters;

namespace At.Application.Elf2Serwis.MultiConverters
{
	public class InvertBoolToEnabledMultiConverter : BaseMultiConverter<InvertBoolToEnabledMultiConverter>
	{
		public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			foreach (var value in values)
			{
				if (value is bool && !((bool)value))
				{
					return true;
				}
			}
			// An empty array, or one holding only non-boolean values, gives false.
			return false;
		}

		public override object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
