/*
 * Sends a password reminder request through UserManager.Current for the typed login and e-mail,
 * then reports the outcome once through WebOperationFinished. Execute subscribes to the manager's
 * error and success events; whichever handler runs first removes both subscriptions before raising
 * WebOperationFinished.
 */
using System;
using System.Windows.Input;
using At.Application.Core.Manager;
using At.Application.Core.Services;
using At.Application.Model;

namespace At.Application.Controls.Authorization.Commands
{
    /// <summary>Asks the users service to send a new password; WebOperationFinished carries null on success, else the error.</summary>
    internal class RemindPasswordCommand : ICommand
    {
        /// <summary>
        /// Login and Email raise no change events, so CanExecute is re-evaluated only when WPF
        /// suggests a requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public event EventHandler<WebServiceExceptionEventArgs> WebOperationFinished;

        public string Login { get; set; }

        public string Email { get; set; }

        public bool CanExecute(object parameter) => !string.IsNullOrEmpty(Login) && !string.IsNullOrEmpty(Email);

        public void Execute(object parameter)
        {
            // Subscribing before PasswordRemind ensures that a result raised during the call
            // itself is still caught.
            UserManager.Current.ErrorOccured += OnErrorOccured;
            UserManager.Current.WebOperationSuccessful += OnWebOperationSuccessful;
            UserManager.Current.PasswordRemind(Login, Email);
        }

        private void Detach()
        {
            UserManager.Current.ErrorOccured -= OnErrorOccured;
            UserManager.Current.WebOperationSuccessful -= OnWebOperationSuccessful;
        }

        private void OnErrorOccured(object sender, WebServiceExceptionEventArgs e)
        {
            Detach();
            WebOperationFinished?.Invoke(this, e);
        }

        private void OnWebOperationSuccessful()
        {
            Detach();
            WebOperationFinished?.Invoke(this, null);
        }
    }
}
