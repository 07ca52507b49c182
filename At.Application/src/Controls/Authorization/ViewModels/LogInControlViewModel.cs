/*
 * Keeps the sign-in screen's bindable state: the server domain, the current error text and which
 * authorization control is shown. The domain is read from and written to the shared application
 * settings rather than a field of its own. The login command's error event fills Error, and its
 * Executed event clears it. Storing an error equal to one localized server message first switches
 * CurrentControl back to login, so listeners see that change before the Error notification.
 */
namespace At.Application.Controls.Authorization.ViewModels
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using At.Application.Controls.Authorization.Commands;
    using At.Application.Core.Manager;

    #endregion

    internal class LogInControlViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string _error;

        private AuthorizationControls _currentControl;

        public string DomainAddress
        {
            // There is no backing field, so every get reflects ApplicationSettings.Current.Domain.
            // PropertyChanged is raised only when the value is set through this property.
            get { return ApplicationSettings.Current.Domain; }
            set
            {
                ApplicationSettings.Current.Domain = value;
                OnPropertyChanged("DomainAddress");
            }
        }

        public string Error
        {
            get { return _error; }

            set
            {
                // This check runs for every assignment, including the null from ResetError and
                // LogInCommandExecuted. It compares ordinally and case-sensitively against the
                // looked-up text.
                if (string.Equals(value, Core.Languages.LanguageProvider.GetString("Serwer_Info2")))
                {
                    CurrentControl = AuthorizationControls.Login;
                }

                _error = value;
                OnPropertyChanged("Error");
            }
        }

        public AuthorizationControls CurrentControl
        {
            get { return _currentControl; }
            set
            {
                _currentControl = value;
                OnPropertyChanged("CurrentControl");
            }
        }

        /// <summary>
        ///     Resetuje obecny błąd
        /// </summary>
        public bool ResetError
        {
            set
            {
                // The property has no getter, so a binding clears the error by pushing true; false
                // leaves it unchanged.
                if (value)
                    Error = null;
            }
        }

        public LogInCommand LogInCommand
        {
            get;
        } = new LogInCommand();

        public PasswordResetCommand PasswordResetCommand
        {
            get;
        } = new PasswordResetCommand();

        public RegisterCommand RegisterCommand
        {
            get;
        } = new RegisterCommand();

        public LogInControlViewModel()
        {
            LogInCommand.ErrorOccurred += LogInCommandErrorOccurred;
            LogInCommand.Executed += LogInCommandExecuted;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void LogInCommandExecuted()
        {
            Error = null;
        }

        private void LogInCommandErrorOccurred(object sender, Core.Services.WebServiceExceptionEventArgs e)
        {
            // The message goes through the Error setter so the switch back to the login control
            // can apply.
            Error = e.Message;
        }
    }
}
