namespace At.Application.Model.Logs
{
    /// <summary>
    /// Definiuje interfejs właściwości wyświetlania logu
    /// </summary>
    public interface IDefinitionDisplayLog : IDefinitionLog
    {
        /// <summary>
        /// Tytuł logu
        /// </summary>
        string LogTitle { get; } 

        /// <summary>
        /// Zawartość logu zwinięta
        /// </summary>
        bool IsCollapse { get; }

        /// <summary>
        /// Numer modułu logu w zakładce
        /// </summary>
        uint TabIndex { get; }
    }
}
