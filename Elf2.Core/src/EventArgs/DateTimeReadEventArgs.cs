/*
 * Reports the device clock: the date and time, a signed time zone value and whether saving time is
 * on, together with the response's error code and exception.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class DateTimeReadEventArgs : ResponseEventArgs
    {
        public DateTime DateTime { get; }

        public sbyte TimeZone { get; }

        public bool SavingTime { get; }

        internal DateTimeReadEventArgs(DateTime dateTime, sbyte timeZome, bool savingTime, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            DateTime = dateTime;
            TimeZone = timeZome;
            SavingTime = savingTime;
        }
    }
}
