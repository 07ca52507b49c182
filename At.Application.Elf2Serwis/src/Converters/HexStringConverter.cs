/*
 * Shows numbers as hexadecimal text and parses hex text back into the binding's target type.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AT.Protocols.Pt012018.Enums;

namespace At.Application.Elf2Serwis.Converters
{
    /// <summary>
    /// Not a markup extension, so it has to be declared as a resource before XAML can use it.
    /// </summary>
    class HexStringConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value as IFormattable != null)
                return ((IFormattable)value).ToString("X", culture);
            // Null or non-formattable values show as "00000000".
            return (0).ToString("X8");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            uint result;
            // Parses hex digits only, so "1A" gives 26; null or unparsable text returns
            // EventFlags.NoEvents whatever the target type.
            if (value == null || !uint.TryParse(value.ToString(), NumberStyles.HexNumber, culture, out result)) 
                return EventFlags.NoEvents;
            // Enum targets get the parsed number as that enum's value; others go through
            // ChangeType.
            if (targetType.IsEnum) return Enum.ToObject(targetType, result);
            return System.Convert.ChangeType(result, targetType);
        }
    }
}
