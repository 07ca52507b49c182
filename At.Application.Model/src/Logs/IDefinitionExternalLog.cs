namespace At.Application.Model.Logs
{
    /// <summary>
    /// Prototyp metody wysyłającej dane zewnętrzne
    /// </summary>
    public delegate void ExternalLogEventHandler();

    /// <summary>
    /// Definiuje interfejs wystawiający źródło logu zewnętrznego.
    /// </summary>
    public interface IDefinitionExternalLog : IDefinitionLog
    {
        string DirectoryPath { get; set; }
        bool DeleteDirectoryAfterSend { get; set; }
    }
}
