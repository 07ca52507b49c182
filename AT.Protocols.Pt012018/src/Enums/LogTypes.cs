namespace AT.Protocols.Pt012018.Enums
{
    /// <summary>
    /// Тип лога
    /// </summary>
    public enum LogTypes : byte
    {
        NonErasableLog = 0,

        ErasableLog = 1
    }
}
