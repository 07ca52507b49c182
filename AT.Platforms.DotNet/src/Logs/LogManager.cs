namespace AT.Platforms.DotNet.Logs
{
    /// <summary>
    /// Represents a log delegate
    /// </summary>
    public delegate void LogDelegate(string msg, LogModes debugMode);

    /// <summary>
    /// Represents all debug modes available
    /// </summary>
    public enum LogModes
    {
        /// <summary>
        /// Represents a common debug message.
        /// </summary>
        Common = 1,
        /// <summary>
        /// Represents a verbose debugging message.
        /// </summary>
        Debug = 2
    }
}
