/*
 * Holds a time zone's UTC offset and display name and turns them into text: the display name when
 * it is set, otherwise the offset formatted as "(±HH:mm)".
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.DataTime
{
    class MyZone
    {
        public TimeSpan UtcTime { get; set; }

        public String DisplayingName { get; set; }

        public bool Show { get; set; }

        public override string ToString()
        {
            // A name made only of whitespace falls through to the offset format.
            if (!String.IsNullOrEmpty(DisplayingName.Trim()))
            {
                if (DisplayingName.Contains("Warszawa") && DisplayingName.Contains("Sarajewo"))
                {
                    // The two city names are swapped through the temporary token "W2", so
                    // "Sarajewo, Warszawa" becomes "Warszawa, Sarajewo"; replacing one name
                    // directly with the other would leave both the same.
                    return DisplayingName.Replace("Sarajewo", "W2")
                                        .Replace("Warszawa", "Sarajewo")
                                        .Replace("W2", "Warszawa");
                }
                else
                {
                    return DisplayingName;
                }
            }

            String hours;
            // Minutes are taken as an absolute value because a negative offset also has negative
            // minutes, so -3:30 gives "30" and not "-30".
            string minute = Math.Abs(UtcTime.Minutes).ToString().PadLeft(2, '0');


            if (UtcTime.Hours < 0)
            {
                // For -5:30, "-5" becomes "5", is padded to "05" and gets "-" in front, which
                // gives "(-05:30)".
                hours = UtcTime.Hours.ToString().Replace("-", "").PadLeft(2, '0').Insert(0, "-");
            }
            else if (UtcTime.Hours == 0)
            {
                // A zero hour part gets no sign, so an offset of 0:45 is shown as "(00:45)".
                hours = UtcTime.Hours.ToString().PadLeft(2, '0');
            }
            else
            {
                hours = UtcTime.Hours.ToString().Replace("+", "").PadLeft(2, '0').Insert(0, "+");
            }

            return string.Format("(" + hours + ":" + minute + ")");
        }

    }
}
