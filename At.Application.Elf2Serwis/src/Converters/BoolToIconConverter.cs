/*
 * Maps a boolean to one of two application icon resources, one-way only.
 */
using System;
using System.Globalization;
using System.Windows;

namespace At.Application.Elf2Serwis.Converters
{
    class BoolToIconConverter : BaseValueConverter<BoolToIconConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // false yields the StopOperationIcon resource and true the StartOperationIcon
            // resource; the else belongs to the inner if. FindResource throws if the key is
            // missing from application resources.
            if (value is bool operationIsRunning)
                if (!operationIsRunning) return System.Windows.Application.Current.FindResource("StopOperationIcon");
                else return System.Windows.Application.Current.FindResource("StartOperationIcon");
            // Any non-bool value, including null, gives no icon.
            return null;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
