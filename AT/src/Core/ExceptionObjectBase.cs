using System;

namespace AT.Core
{
    /// <summary>
    /// Class that exposes ExceptionEvent,
    /// properties that allows to get information about its internal state
    /// </summary>
    public abstract class ExceptionObjectBase : LogObjectBase
    {
        /// <summary>
        /// get internal exception
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// get information about error state
        /// </summary>
        public bool HasError { get { return Exception != null; } }

        /// <summary>
        /// event occurs when exception is caught or a problem appears
        /// </summary>
        public event ExceptionHandler ExceptionEvent;

        /// <summary>
        /// release resources 
        /// </summary>
        /// <remarks>
        /// <see cref="ExceptionEvent"/>
        /// </remarks>
        /// <param name="disposing">
        /// true - disposing 
        /// </param>
        protected override void Dispose(bool disposing)
        {
            ExceptionEvent = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~ExceptionObjectBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// raise event for subscribers 
        /// </summary>
        /// <param name="ex">exception </param>
        protected void OnExceptionEvent(Exception ex)
        {
            Exception = ex;

            if (ExceptionEvent != null)
                ExceptionEvent(this, ex);
        }
    }
}
