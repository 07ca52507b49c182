namespace At.Application.Elf2Serwis.Enums
{
    /// <summary>
    /// Data/czas odczytu urządzenia
    /// </summary>
    public enum ReadTimeFormat
    {
        /// <summary>
        /// Czas UTC - bez przeliczania na lokalny czas
        /// </summary>
        UTC = 0,
        /// <summary>
        /// Czas lokalny - przeliczony na czas lokaly
        /// </summary>
        Local = 1
    }
}
