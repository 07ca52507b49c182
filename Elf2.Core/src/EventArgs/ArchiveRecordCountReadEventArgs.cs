/*
 * Reports how many records each of the five archive levels holds, minute through year, after a
 * read request. Each count is a ushort, so a level can report at most 65535 records. The internal
 * constructor sets every count once and passes the error code and exception on to the base
 * response type.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class ArchiveRecordCountReadEventArgs: ResponseEventArgs
    {
        public ushort MinuteArchiveRecordCount { get; }

        public ushort HourArchiveRecordCount { get; }

        public ushort DayArchiveRecordCount { get; }

        public ushort MonthArchiveRecordCount { get; }

        public ushort YearArchiveRecordCount { get; }

        internal ArchiveRecordCountReadEventArgs(
            ushort minuteArchiveRecordCount, ushort hourArchiveRecordCount, ushort dayArchiveRecordCount, ushort monthArchiveRecordCount, ushort yearArchiveRecordCount,
            ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            MinuteArchiveRecordCount = minuteArchiveRecordCount;
            HourArchiveRecordCount = hourArchiveRecordCount;
            DayArchiveRecordCount = dayArchiveRecordCount;
            MonthArchiveRecordCount = monthArchiveRecordCount;
            YearArchiveRecordCount = yearArchiveRecordCount;
        }
    }
}
