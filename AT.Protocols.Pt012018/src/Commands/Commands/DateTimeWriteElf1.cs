/*
 * Builds the older date-and-time write command as a 7-byte payload of minute, hour, day and month,
 * then the year split into a low and a high two-digit part, and finally a day-of-week byte. The
 * two-argument constructor stores both values and encodes them. OnDecode checks each date field's
 * range before building the DateTime, so a bad payload throws rather than producing an invalid
 * date. Seconds are not carried and always decode as zero.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using System;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Write date and time: part 1 address (CMD: 28H RSP: 68H).
    /// </summary>
    [Obsolete]
    public class DateTimeWriteElf1 : CommandBase
    {
        #region constructors

        public DateTimeWriteElf1()
            : base(CommandCodes.DateTimeWriteData1)
        {
        }

        public DateTimeWriteElf1(byte[] encodedData)
            : base(encodedData, CommandCodes.DateTimeWriteData1)
        {
        }

        /// <summary>
        /// The day of week is stored as given and is not compared with the date.
        /// </summary>
        public DateTimeWriteElf1(DateTime dateTime, DayOfWeek dayOfWeek)
            : base(CommandCodes.DateTimeWriteData1)
        {
            DateTime = dateTime;
            DayOfWeek = dayOfWeek;

            EncodeContent();
        }

        #endregion

        #region properties

        public DateTime DateTime { get; private set; }
        public DayOfWeek DayOfWeek { get; private set; }

        #endregion

        #region methods

        #region methods private

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // The year is byte5*100 + byte4, each at most 99, and both being zero is rejected. The
            // month is checked before DaysInMonth runs, so DaysInMonth never sees month 0 or 13.
            // For example, bytes 24 and 20 with month 2 give year 2024 and allow day 29.
            if (encodedData.Length < 7 || encodedData[4] > 99 || encodedData[5] > 99 ||
                (encodedData[4] == 0 && encodedData[5] == 0) ||
                encodedData[3] == 0 || encodedData[3] >= 13 ||
                encodedData[2] == 0 || encodedData[2] > DateTime.DaysInMonth(encodedData[5]*100 + encodedData[4], encodedData[3]) ||
                encodedData[1] >= 24 || encodedData[0] >= 60)
            {
                throw new ArgumentOutOfRangeException("encodedData");
            }

            int year = encodedData[5] * 100 + encodedData[4];

            DateTime = new DateTime(year, encodedData[3], encodedData[2], encodedData[1], encodedData[0], 0);
            // Cast directly, so 0 becomes Sunday under the .NET DayOfWeek numbering.
            DayOfWeek = (DayOfWeek)encodedData[6];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // For year 2024, index 4 gets 24 and index 5 gets 20, matching how OnDecode rebuilds
            // the year; seconds are dropped.
            var result = new byte[] 
            {
                (byte)DateTime.Minute,
                (byte)DateTime.Hour,
                (byte)DateTime.Day,
                (byte)DateTime.Month,
                (byte)(DateTime.Year % 100),
                (byte)(DateTime.Year / 100),
                (byte)DayOfWeek            
            };

            return result;
        }

        #endregion
        #endregion
    }
}
