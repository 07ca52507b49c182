/*
 * Validates the Licence text locally as a GUID, then asks UserManager.Current to check it and
 * forwards the answer as ErrorOccurred or LicenceIsValidated.
 */
using System;
using System.Windows.Input;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Core.Services;
using At.Application.Model;

namespace At.Application.Controls.Authorization.Commands
{
    /// <summary>Checks the typed licence key with the authorization service before a first supervisor is added.</summary>
    internal class CheckLicenceCommand : ICommand
    {
        /// <summary>
        /// Tied to WPF's CommandManager requery, so CanExecute is asked again as the user types and
        /// the button follows Licence.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public event EventHandler<WebServiceExceptionEventArgs> ErrorOccurred;

        public event VoidEventHandler LicenceIsValidated;

        public string Licence { get; set; }

        public bool CanExecute(object parameter) => !string.IsNullOrEmpty(Licence);

        public void Execute(object parameter)
        {
            // A text that is not a GUID is reported without contacting the service.
            if (!Guid.TryParse(Licence, out Guid licence))
            {
                ErrorOccurred?.Invoke(this, new WebServiceExceptionEventArgs { Message = LanguageProvider.GetString("Err_InvalidLicenseKey") });
                return;
            }

            // The handlers are attached per check and both are removed by whichever answer arrives
            // first, so one check yields one forwarded answer.
            UserManager.Current.ErrorOccured += OnErrorOccured;
            UserManager.Current.LicenceIsValidated += OnLicenceIsValidated;
            UserManager.Current.CheckLicence(licence);
        }

        private void Detach()
        {
            UserManager.Current.ErrorOccured -= OnErrorOccured;
            UserManager.Current.LicenceIsValidated -= OnLicenceIsValidated;
        }

        private void OnErrorOccured(object sender, WebServiceExceptionEventArgs e)
        {
            Detach();
            ErrorOccurred?.Invoke(sender, e);
        }

        private void OnLicenceIsValidated()
        {
            Detach();
            LicenceIsValidated?.Invoke();
        }
    }
}
