namespace At.Application.Model.Logs
{
    /// <summary>
    /// Prototyp zmiany widoczności logu
    /// </summary>
    /// <param name="definitionChangeLog">definicja logu</param>
    public delegate void LogVisibilityEventHandler(IDefinitionChangeLog definitionChangeLog);

    /// <summary>
    /// Definiuje interfejs obsługujący zmiany widoczności logu.
    /// </summary>
    public interface IDefinitionChangeLog : IDefinitionDisplayLog
    {
        /// <summary>
        /// Zdarzenie wywoływane przed zmiana widoczności logu
        /// </summary>
        event LogVisibilityEventHandler LogIDefinitionChanging;

        bool LogVisible { get; }
    }
}
