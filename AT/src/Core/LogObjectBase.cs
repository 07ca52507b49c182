namespace AT.Core
{
    /// <summary>
    /// Class that exposes LogMessage event for log messages of the object
    /// </summary>
    public abstract class LogObjectBase : DisposableBase
    {
        /// <summary>
        /// event occurs when the object logs a message
        /// </summary>
        public event LogHandler LogMessage;

        /// <summary>
        /// release resources
        /// </summary>
        /// <param name="disposing">true - disposing</param>
        protected override void Dispose(bool disposing)
        {
            LogMessage = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// raise event for subscribers
        /// </summary>
        /// <param name="msg">message</param>
        protected void Log(string msg)
        {
            LogMessage?.Invoke(this, GetType().Name, msg);
        }
    }
}
