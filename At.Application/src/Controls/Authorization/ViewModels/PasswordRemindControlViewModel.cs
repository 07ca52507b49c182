/*
 * Backs the password reminder control: it holds the error text and the commands for cancelling and
 * for sending the reminder. A cancel raises this model's own Cancelled event, which is exposed
 * only through ICancelViewModel, and then clears the login, email and error. When the reminder's
 * web call ends, a null result counts as success and raises WebOperationFinished; otherwise the
 * server's message becomes Error. ClearFields and ClearError let the owning control reset state
 * between uses.
 */
namespace At.Application.Controls.Authorization.ViewModels
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using Commands;
    using Core.Services;
    using Model;

    #endregion

    /// <summary>
    /// ViewModelka dla komponentu <see cref="PasswordRemindControl"/>.
    /// </summary>
    internal class PasswordRemindControlViewModel : ICancelViewModel, INotifyPropertyChanged
    {
        private string _error;

        /// <summary>
        /// Ocurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string Error
        {
            get { return _error; }
            // The private setter means only this class changes the error, and each set notifies
            // the view.
            private set
            {
                _error = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Error"));
            }
        }

        public CancelCommand CancelCommand
        {
            get;
        } = new CancelCommand();

        public RemindPasswordCommand RemindPasswordCommand
        {
            get;
        } = new RemindPasswordCommand();

        public PasswordRemindControlViewModel()
        {
            CancelCommand.Cancelled += OnCancelled;
            RemindPasswordCommand.WebOperationFinished += OnWebOperationFinished;
        }

        #region Implementation of ICancelViewModel

        /// <summary>
        /// Ocurs when the command is expected to be cancelled.
        /// </summary>
        event VoidEventHandler ICancelViewModel.Cancelled
        {
            // Subscriptions through the interface are forwarded to the private Cancelled event, so
            // outside code can reach it only via ICancelViewModel.
            add { this.Cancelled += value; }
            remove { this.Cancelled -= value; }
        }

        #endregion

        /// <summary>
        /// Występuje po pomyślnym zakończeniu operacji sieciowej.
        /// </summary>
        internal event VoidEventHandler WebOperationFinished;

        #region Methods

        internal void ClearFields()
        {
            Error = null;
            // The chained assignment sets Email to null, then Login to the same null.
            RemindPasswordCommand.Login = RemindPasswordCommand.Email = null;
        }

        internal void ClearError()
        {
            Error = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Ocurs when the command is expected to be cancelled.
        /// </summary>
        private event VoidEventHandler Cancelled;

        private void OnCancelled(object sender, EventArgs e)
        {
            // Subscribers run before the fields are cleared, so they still see the old Email,
            // Login and Error.
            Cancelled?.Invoke();

            RemindPasswordCommand.Email = null;
            RemindPasswordCommand.Login = null;
            Error = null;
        }

        private void OnWebOperationFinished(object s, WebServiceExceptionEventArgs args)
        {
            // A null args is the success case. A non-null one carries the server message, which is
            // shown without raising WebOperationFinished.
            if (args == null)
                WebOperationFinished?.Invoke();
            else
                Error = args.Message;
        }

        #endregion
    }
}
