/*
 * Sends the typed login and password to UserManager.Current.LoginUser and forwards its errors as
 * ErrorOccurred.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using At.Application.Core.Manager;
using At.Application.Core.Services;
using At.Application.Model;

namespace At.Application.Controls.Authorization.Commands
{
    /// <summary>Signs in with the typed login and the password of the PasswordBox given as parameter.</summary>
    internal class LogInCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public event EventHandler<WebServiceExceptionEventArgs> ErrorOccurred;

        public event VoidEventHandler Executed;

        public string Login { get; set; }

        public bool AutoLogin { get; set; }

        public bool CanExecute(object parameter)
        {
            return !string.IsNullOrEmpty(Login) && !string.IsNullOrEmpty(Password(parameter));
        }

        public void Execute(object parameter)
        {
            // Executed is raised before the login request goes out.
            Executed?.Invoke();
            // Removing before adding keeps one subscription over repeated logins; it stays
            // attached after the call, so later UserManager errors are forwarded too.
            UserManager.Current.ErrorOccured -= OnErrorOccured;
            UserManager.Current.ErrorOccured += OnErrorOccured;
            UserManager.Current.LoginUser(Login, Password(parameter) ?? string.Empty, AutoLogin);
        }

        /// <summary>
        /// A PasswordBox gives its Password, a string is used as is, anything else gives null,
        /// which makes CanExecute false.
        /// </summary>
        private static string Password(object parameter) => (parameter as PasswordBox)?.Password ?? parameter as string;

        private void OnErrorOccured(object sender, WebServiceExceptionEventArgs e) => ErrorOccurred?.Invoke(sender, e);
    }
}
