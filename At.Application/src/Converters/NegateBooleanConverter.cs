/*
 * Two WPF binding converters: a two-way bool inverter and a one-way converter from a number to a
 * pixel GridLength.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace At.Application.Converters
{
    public class NegateBooleanConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Requires a bool; the unboxing cast throws on null or on any other type.
            return !(bool) value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool) value;
        }
    }

    class FontsizeToGridLenghtConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            double fontsize;
            // The text form is parsed with the current culture, so 14 or "14" becomes a 14-pixel
            // GridLength; text that does not parse gives null instead of throwing.
            if (Double.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out fontsize))
            {
                return new System.Windows.GridLength(fontsize);
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
