/*
 * A base class for dialog views that ask to be closed through the ClosingRequest event.
 */
using System;
using System.Windows.Controls;

namespace At.Application.Model
{
    public abstract class DialogContent : UserControl, IDisposable
    {
        protected abstract void OnDispose();

        public abstract string Title { get; }

        public event ClosingRequestEventHandler ClosingRequest;

        public void Dispose()
        {
            // Dispose clears the subscribers before OnDispose runs, so a close request raised
            // during derived cleanup reaches no handler.
            ClosingRequest = null;
            OnDispose();
        }

        protected virtual void OnClosingRequest(bool? dialogresult)
        {
            var handler = ClosingRequest;
            handler?.Invoke(this, dialogresult);
        }
    }
}
