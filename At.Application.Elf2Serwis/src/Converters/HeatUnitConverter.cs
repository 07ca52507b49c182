/*
 * Maps a heat unit code byte to its unit label: 0 to kWh, 1 to GJ, 2 to Gcal.
 */
using System;
using System.Globalization;
using System.Windows.Markup;

namespace At.Application.Elf2Serwis.Converters
{
    public class HeatUnitConverter : BaseValueConverter<HeatUnitConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed byte matches; a boxed int 0 fails the pattern and gives null.
            if (value is byte byteValue)
            {
                switch (byteValue)
                {
                    case 0: return "kWh";
                    case 1: return "GJ";
                    case 2: return "Gcal";
                    // Codes 3 to 255 have no label and return null.
                    default: return null;
                }
            }
            else
                return null;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
