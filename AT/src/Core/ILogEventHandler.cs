namespace AT.Core
{
    /// <summary>
    /// Event responsible for  sending log message
    /// </summary>
    /// <param name="sender">object from which log event is called</param>
    /// <param name="objectTypeName">object type name </param>
    /// <param name="msg">message </param>
    public delegate void LogHandler(object sender, string objectTypeName, string msg);
}
