/*
 * Decodes and encodes a seven-byte date and time reply under CommandCodes.DateTimeRead. The bytes
 * hold minute, hour, day, month, the low two digits of the year, the year's hundreds and the day
 * of week. Short error replies carry only a status.
 */
using ReceiveStatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class DateTimeReadElf1 : ResponseBase
    {
        #region Properties

        public DateTime DateTime { get; private set; }

        public DayOfWeek DayOfWeek { get; private set; }

        #endregion

        #region Constructors

        public DateTimeReadElf1()
            : base(CommandCodes.DateTimeRead)
        {
        }

        public DateTimeReadElf1(Byte[] encodedData)
            : base(encodedData, CommandCodes.DateTimeRead)
        {
        }

        public DateTimeReadElf1(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DateTimeRead)
        {
        }

        public DateTimeReadElf1(DateTime dateTime, DayOfWeek dayOfWeek)
            : base(CommandCodes.DateTimeRead)
        {
            DateTime = dateTime;
            DayOfWeek = dayOfWeek;
            EncodeContent();
        }

        #endregion

        protected override Object OnDecode(Byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length < 7)
            {
                base.OnDecode(encodedData);
                if (StatusCode != ReceiveStatusCodes.Ok && encodedData.Length < 7) return null;
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // The year is byte 5 times 100 plus byte 4. Both bytes are limited to 0 through 99 by
            // the check below.
            var year = encodedData[5] * 100 + encodedData[4];
            // The month is checked before DaysInMonth is called, and short-circuit evaluation
            // keeps DaysInMonth from ever getting an invalid month or year zero. Year zero,
            // meaning both bytes zero, is rejected.
            if (encodedData[4] > 99 || encodedData[5] > 99 ||
                encodedData[4] == 0 && encodedData[5] == 0 ||
                encodedData[3] == 0 || encodedData[3] >= 13 ||
                encodedData[2] == 0 || encodedData[2] > DateTime.DaysInMonth(year, encodedData[3]) ||
                encodedData[1] >= 24 || encodedData[0] >= 60)
            {
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Seconds are not carried, so they are always zero.
            DateTime = new DateTime(year, encodedData[3], encodedData[2], encodedData[1], encodedData[0], 0);
            DayOfWeek = (DayOfWeek)encodedData[6];
            return null;
        }

        protected override Byte[] OnEncode(Object value)
        {
            if (StatusCode != ReceiveStatusCodes.Ok) return base.OnEncode(value);
            // Mirrors the decode layout. The year is split back with /100 and %100, so any year
            // from 1 to 9999 round-trips.
            return new[] { (Byte)DateTime.Minute, (Byte)DateTime.Hour, (Byte)DateTime.Day, (Byte)DateTime.Month, (Byte)(DateTime.Year % 100), (Byte)(DateTime.Year / 100), (Byte)DayOfWeek };
        }
    }
}
