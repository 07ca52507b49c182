namespace At.Application.Model.Logs
{
    /// <summary>
    /// Interfejs definiuje właściowści logu
    /// </summary>
    public interface IDefinitionLog
    {
        /// <summary>
        /// Klucz logu
        /// </summary>
        string LogKey { get; }
    }
}
