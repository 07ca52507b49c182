/*
 * Carries the archive schedule read from the device, one setting per archive level from minute to
 * year, with the error code and exception passed to the base response type. Only the minute cycle
 * is wider than a byte, and every value is fixed once the internal constructor has run.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class ArchiveConfigurationReadEventArgs: ResponseEventArgs
    {
        public ushort MinuteArchiveCycle { get; }

        public byte HourArchiveMinute { get; }

        public byte DayArchiveHour { get; }

        public byte MonthArchiveDay { get; }

        public byte YearArchiveMonth { get; }

        internal ArchiveConfigurationReadEventArgs(
            ushort minuteArchiveCycle, byte hourArchiveMinute, byte dayArchiveHour, byte monthArchiveDay, byte yearArchiveMonth,
            ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            MinuteArchiveCycle = minuteArchiveCycle;
            HourArchiveMinute = hourArchiveMinute;
            DayArchiveHour = dayArchiveHour;
            MonthArchiveDay = monthArchiveDay;
            YearArchiveMonth = yearArchiveMonth;
        }
    }
}
