/*
 * Selects the day, month or year archive, with the same byte values as the matching
 * ArchiveRecordTypes members.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Flags]
    public enum ArchivType : byte
    {
        DayArchive = 0x02,
        MonthArchive = 0x03,
        YearArchive = 0x04
    }
}
