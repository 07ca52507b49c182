/*
 * Formats a battery work-time limit as a number followed by the localized day unit, one-way only.
 */
using System;
using System.Globalization;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Converters
{
    class BatteryWorkTimeLimitToStringConverter : BaseValueConverter<BatteryWorkTimeLimitToStringConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ushort number;
            // Parses the value's text as ushort, so 30 becomes "30 " plus the Unit_days text;
            // null, negative, fractional or above 65535 values fall through to null.
            if (value != null && ushort.TryParse(value.ToString(), out number))
                return $"{number} { LanguageManager.Current.GetString("Unit_days")}";
            return null;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws, so this converter only works in one-way bindings.
            throw new NotImplementedException();
        }
    }
}
