/*
 * Converts between an enum value and a bool by comparing it with the enum member named in the
 * converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace At.Application.Elf2Serwis.Converters
{
    class EnumBollenConverter : BaseValueConverter<EnumBollenConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var parameterString = parameter as string;
            // Without a parameter there is nothing to compare, so the binding gets UnsetValue.
            if (string.IsNullOrEmpty(parameterString))
                return DependencyProperty.UnsetValue;

            if (!Enum.IsDefined(value.GetType(), value))
                return DependencyProperty.UnsetValue;

            // Parses the parameter into the value's own enum type; with value Auto and parameter
            // "Auto" the result is true.
            var parameterValue = Enum.Parse(value.GetType(), parameterString);

            return parameterValue.Equals(value);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var parameterString = parameter as string;
            if (string.IsNullOrEmpty(parameterString))
                return DependencyProperty.UnsetValue;

            // Only a true value writes back; false returns DoNothing, so turning a bound bool off
            // leaves the source unchanged.
            if (!true.Equals(value))
                return Binding.DoNothing;

            // Parses the parameter as the binding's target enum type, so parameter "Auto" writes
            // back the Auto member.
            return Enum.Parse(targetType, parameterString);
        }
    }
}
