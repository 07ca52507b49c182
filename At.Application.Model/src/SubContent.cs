/*
 * The base class for hosted sub-views. Disposal can happen once, and the Disposed event tells the
 * host when it does.
 */
using System;
using System.Windows.Controls;

namespace At.Application.Model
{
    public abstract class SubContent : UserControl, IDisposable
    {
        public delegate void DisposeEventHandler(SubContent subContent);

        public abstract string Title { get; }

        public event SubContent.DisposeEventHandler Disposed;

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            // A second call to Dispose throws instead of being ignored.
            if (IsDisposed)
                throw new Exception("SubContent was disposed!");

            // The flag is set before OnDispose runs, so a re-entrant Dispose call from cleanup or
            // handlers also throws.
            IsDisposed = true;
            OnDispose();
            Disposed?.Invoke(this);
            // Subscribers are notified first and then released, so each one is called at most
            // once.
            Disposed = null;
        }

        protected abstract void OnDispose();
    }
}
