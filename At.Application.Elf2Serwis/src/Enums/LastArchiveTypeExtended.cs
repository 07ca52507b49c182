/*
 * Lists archive periods from year down to minute, then NoArchive as the last value, 5.
 */
namespace At.Application.Elf2Serwis.Enums
{
    public enum LastArchiveTypeExtended
    {
        YearArchive = 0,
        MonthArchive = 1,
        DayArchive = 2,
        HourArchive = 3,
        MinuteArchive = 4,
        NoArchive = 5,
    }
}
