/*
 * Archive kinds in the reverse order to ArchiveRecordTypes: year is 0 and minute is 4.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum LastArchivType : byte
    {
        YearArchive = 0,
        MonthArchive = 1,
        DayArchive = 2,
        HourArchive = 3,
        MinuteArchive = 4
    }
}
