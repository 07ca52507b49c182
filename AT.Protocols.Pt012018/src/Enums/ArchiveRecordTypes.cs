/*
 * Byte codes for archive kinds, running from minute (0) to year (4).
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum ArchiveRecordTypes : byte
    {
        MinuteArchive = 0,
        HourArchive = 1,
        DayArchive = 2,
        MonthArchive = 3,
        YearArchive = 4
    }
}
