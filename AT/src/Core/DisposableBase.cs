using System;

namespace AT.Core
{
    /// <summary>
    /// Base of the disposable objects: Dispose calls the virtual Dispose(bool) once
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        /// <summary>
        /// release resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// release resources
        /// </summary>
        /// <param name="disposing">true - disposing</param>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
