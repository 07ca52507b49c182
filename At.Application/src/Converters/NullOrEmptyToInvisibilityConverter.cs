/*
 * Maps a bound value to Visibility. Null, an empty string and an enumerable with no items all
 * count as missing and collapse the element; anything else shows it. A parameter of "not" flips
 * the result.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace At.Application.Converters
{
    public class NullOrEmptyToInvisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (value is string)
                {
                    if (string.IsNullOrEmpty(value as string))
                        value = null;
                }
                else if (value is IEnumerable)
                {
                    Boolean empty = true;
                    // Only the first element is requested; finding any item at all marks the
                    // sequence as non-empty.
                    foreach (var i in value as IEnumerable)
                    {
                        empty = false; break;
                    }
                    if (empty)
                        value = null;
                }
            }
            // Example: an empty list with no parameter gives Collapsed, while with
            // ConverterParameter "Not" it gives Visible, because the comparison ignores case.
            if (IsNot(parameter))
            {
                return (value == null) ? Visibility.Visible : Visibility.Collapsed;
            }
            else
                return (value == null) ? Visibility.Collapsed : Visibility.Visible;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        static bool IsNot(object parameter)
        {
            if (parameter == null)
                return false;
            return string.Equals(parameter.ToString(), "not", StringComparison.OrdinalIgnoreCase);
        }
    }
}
