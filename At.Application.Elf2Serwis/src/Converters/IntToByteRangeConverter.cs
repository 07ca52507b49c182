/*
 * Turns a count into a byte sequence for a list of choices, and picks the first element when an
 * array comes back.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace At.Application.Elf2Serwis.Converters
{
    class IntToByteRangeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The start defaults to 1; parameter 0 with value 3 gives 0, 1, 2.
            var startValue = parameter == null ? 1 : System.Convert.ToInt32(parameter);
            var maxValue = System.Convert.ToInt32(value);
            // The value is the count, not the end: value 5 with no parameter gives 1 to 5. A
            // negative count makes Range throw.
            return Enumerable.Range(startValue, maxValue).Select(i => (byte)i);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-empty array is reduced to its first element; anything else passes through
            // unchanged.
            if (value is Array array && array.GetLength(0) > 0)
            {
                return array.GetValue(0);
            }
            return value;
        }

    }
}
