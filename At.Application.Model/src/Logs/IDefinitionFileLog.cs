namespace At.Application.Model.Logs
{
    /// <summary>
    /// Rodzaj fragmentacji pliku logu
    /// </summary>
    public enum LogFragmentationType
    {
        NoFragmentation,
        ByDay,
        ByMonth,
        ByYear,
        Day = ByDay,
        Month = ByMonth,
        Year = ByYear,
        Daily = ByDay,
        Monthly = ByMonth,
        Annualy = ByYear
    }

    /// <summary>
    /// Definiuje interfejs wystawiający informacje na temat pliku logu źródłowego.
    /// </summary>
    public interface IDefinitionFileLog
    {
        /// <summary>
        /// Katalog plików loga.
        /// </summary>
        string LogDirectoryPath { get; }

        /// <summary>
        /// Rodzaj fragmentacji pliku logu
        /// </summary>
        LogFragmentationType LogFragmentationType { get; }
    }
}
