/*
 * Maps an impulse type number to the list of display accuracy patterns offered for it.
 */
using System;
using System.Globalization;
using System.Windows.Markup;

namespace At.Application.Elf2Serwis.Converters
{
    public class ImpulstypeToAccuracy : BaseValueConverter<ImpulstypeToAccuracy>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parses the value's text, so an int, byte or string "1" all match.
            if (int.TryParse(value.ToString(), out int intvalue))
            {
                switch (intvalue)
                {
                    // Type 0 offers four patterns, from three decimal places down to none.
                    case 0: return new string[] { "xxxxx,xxx", "xxxxx,xx", "xxxxx,x", "xxxxx" };
                    // Type 1 offers the same four plus three patterns with trailing zeros, seven
                    // in all.
                    case 1: return new string[]{ "xxxxx,xxx", "xxxxx,xx", "xxxxx,x", "xxxxx", "xxxxx0", "xxxxx00" ,"xxxxx000" };
                    default: return null;
                }
            }
            else return null;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
