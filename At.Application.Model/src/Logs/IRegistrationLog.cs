namespace At.Application.Model.Logs
{
    /// <summary>
    /// Prototyp metody rejestrującej definicje logu
    /// </summary>
    public delegate void RegistrationLogEventHandler(IDefinitionLog definitionLog);

    /// <summary>
    /// Prototyp metody dodającej log do bazy
    /// </summary>
    public delegate void LogEventHandler(Log log);
}
