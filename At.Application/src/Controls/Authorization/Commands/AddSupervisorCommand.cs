/*
 * Backs a form that registers a supervisor under a licence, acting as both the WPF command and the
 * source of validation errors. Each property setter stores its value, checks it, and calls
 * SetValidationResult, which adds or removes an entry in Errors under the property name and then
 * tells bindings and command sources to re-query. CanExecute allows running only when the required
 * fields are filled and Errors is empty. Execute copies the fields into a RegisterModel,
 * subscribes one-shot handlers to UserManager.Current, and calls AddSupervisor. Whichever manager
 * event arrives first is forwarded as UserListChanged or ErrorOccurred.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using At.Application.Controls.Validation;
using At.Application.Core.AuthenticationService;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Core.Services;
using At.Application.Model;

namespace At.Application.Controls.Authorization.Commands
{
    /// <summary>
    /// Implements IDataErrorInfo so bound text boxes can show per-field messages taken from Errors.
    /// </summary>
    internal class AddSupervisorCommand : ICommand, IDataErrorInfo, INotifyPropertyChanged
    {
        public event EventHandler CanExecuteChanged;
        public event EventHandler Executed;
        public event EventHandler<WebServiceExceptionEventArgs> ErrorOccurred;
        public event PropertyChangedEventHandler PropertyChanged;

        private const int SupervisorProfileId = 2;
        private string _firstName;
        private string _lastName;
        private string _login;
        private string _phone;
        private string _email;
        private string _password1;
        private string _password2;
        private string _clientName;
        private string _street;
        private string _building;
        private string _local;
        private string _postalCode;
        private string _city;  
        /// <summary>
        /// Fixed at construction and passed with the model to AddSupervisor.
        /// </summary>
        public Guid LicenceUid { get; }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                // Runs in two stages: a length failure (1 to 50) returns early so the letters-only
                // check cannot overwrite its message. For example, "Anna" passes both, while
                // "Anna1" passes length but fails the letters pattern.
                bool valid = value.IsValidText(1, 50);
                if (!valid)
                {
                    SetValidationResult(nameof(FirstName), false, LanguageProvider.GetString("AddSuper_Err1"));
                    return;
                }
                valid = value.IsValidText(1, 256, @"\A[\p{L}]*\z");
                SetValidationResult(nameof(FirstName), valid, LanguageProvider.GetString("EndPointData_Litery"));
            }
        }
        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                // Letters and hyphens only, 1 to 150 long, so "Smith-Jones" passes and "O'Neil"
                // fails.
                bool valid = value.IsValidText(1, 150, @"\A[\p{L}-]*\z");
                SetValidationResult(nameof(LastName), valid, LanguageProvider.GetString("AddSuper_Err2"));
            }
        }
        public string Login
        {
            get { return _login; }
            set
            {
                _login = value;
                bool valid = value.IsValidLogin();
                SetValidationResult(nameof(Login), valid, LanguageProvider.GetString("AddSuper_Err3"));
            }
        }
        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                // Always passes, so setting Phone only clears any entry for it.
                SetValidationResult(nameof(Phone), true, LanguageProvider.GetString("AddSuper_Err5"));
            }
        }
        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                bool valid = value.IsValidEmail();
                SetValidationResult(nameof(Email), valid, LanguageProvider.GetString("AddSuper_Err4"));
            }
        }
        public string Password1
        {
            get { return _password1; }
            set
            {
                _password1 = value;
                bool valid = value.IsValidText(1, 256);
                // Both password entries are re-evaluated whenever either changes, so a mismatch
                // marks both fields and matching clears both. The message is Err6 when the texts
                // are equal (only length can fail) and Err7 when they differ. For example,
                // Password1 "abc" with Password2 still null gives Err7 on both.
                SetValidationResult(nameof(Password1), valid && string.Equals(value, _password2), string.Equals(value, _password2) ? LanguageProvider.GetString("AddSuper_Err6") : LanguageProvider.GetString("AddSuper_Err7"));

                valid = _password2.IsValidText(1, 256);
                SetValidationResult(nameof(Password2), valid && string.Equals(value, _password2), string.Equals(value, _password2) ? LanguageProvider.GetString("AddSuper_Err6") : LanguageProvider.GetString("AddSuper_Err7"));

                // Raised for both names so the partner field's binding refreshes as well.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Password1)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Password2)));
            }
        }
        public string Password2
        {
            get { return _password2; }
            set
            {
                _password2 = value;
                bool valid = value.IsValidText(1, 256);
                // Mirrors the Password1 setter with the roles swapped, keeping both error entries
                // in step.
                SetValidationResult(nameof(Password1), valid && string.Equals(value, _password1), string.Equals(value, _password1) ? LanguageProvider.GetString("AddSuper_Err6") : LanguageProvider.GetString("AddSuper_Err7"));

                valid = _password2.IsValidText(1, 256);
                SetValidationResult(nameof(Password2), valid && string.Equals(value, _password1), string.Equals(value, _password1) ? LanguageProvider.GetString("AddSuper_Err6") : LanguageProvider.GetString("AddSuper_Err7"));

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Password1)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Password2)));
            }
        }
        public string ClientName
        {
            get { return _clientName; }
            set
            {
                _clientName = value;
                bool valid = value.IsValidText(1, 200);
                SetValidationResult(nameof(ClientName), valid, LanguageProvider.GetString("AddSuper_Err8"));
            }
        }
        public string Street
        {
            get { return _street; }
            set
            {
                _street = value;
                bool valid = value.IsValidText(1, 50);
                SetValidationResult(nameof(Street), valid, LanguageProvider.GetString("AddSuper_Err12"));
            }
        }
        public string Building
        {
            get { return _building; }
            set
            {
                _building = value;
                bool valid = value.IsValidText(1, 256);
                SetValidationResult(nameof(Building), valid, LanguageProvider.GetString("AddSuper_Err9"));
            }
        }
        public string Local
        {
            get { return _local; }
            set
            {
                _local = value;
                // Empty is allowed; otherwise TrimStart strips leading digits and leaves nothing
                // only if every character is a digit. "12" passes, "12a" leaves "a" and fails.
                bool valid = string.IsNullOrEmpty(value) || string.IsNullOrEmpty(value.TrimStart("1234567890".ToCharArray()));
                SetValidationResult(nameof(Local), valid, LanguageProvider.GetString("AddSuper_Err9"));
            }
        }
        public string PostalCode
        {
            get { return _postalCode; }
            set
            {
                _postalCode = value;
                // Always passes, so any earlier entry for PostalCode is removed.
                SetValidationResult(nameof(PostalCode), true, LanguageProvider.GetString("AddSuper_Err10"));
            }
        }
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                // Letters may appear anywhere, but a hyphen or space must not be first or last and
                // must not touch another hyphen or space. "Bielsko-Biala" passes, while "-Town"
                // and "New  York" fail. Length limits 1 and 50 are passed to IsValidText.
                bool valid = value.IsValidText(1, 50, @"\A(((?<!\A|[- ])[\p{L}- ](?!\z|[- ]))|[\p{L}])*\z");
                SetValidationResult(nameof(City), valid, LanguageProvider.GetString("AddSuper_Err11"));
            }
        }

        /// <summary>
        /// Holds one message per failing property name. It is the single source for CanExecute,
        /// Error and the indexer.
        /// </summary>
        public Dictionary<string, string> Errors { get; } = new Dictionary<string, string>();

        public AddSupervisorCommand(Guid licenceUid)
        {
            LicenceUid = licenceUid;
        }

        public bool CanExecute(object parameter)
        {
            // Phone and Local are not required here, but any recorded error still blocks execution
            // through the Errors check.
            bool isCorrect = !string.IsNullOrEmpty(FirstName)
                          && !string.IsNullOrEmpty(LastName)
                          && !string.IsNullOrEmpty(Login)
                          && !string.IsNullOrEmpty(Password1)
                          && !string.IsNullOrEmpty(Password2)
                          && !string.IsNullOrEmpty(Email)
                          && !string.IsNullOrEmpty(ClientName)
                          && !string.IsNullOrEmpty(Street)
                          && !string.IsNullOrEmpty(Building)
                          && !string.IsNullOrEmpty(Street)
                          && !string.IsNullOrEmpty(PostalCode)
                          && !string.IsNullOrEmpty(City);
            return isCorrect
                && Errors.Count == 0;
        }
        public void Execute(object parameter)
        {
            // Raised before the request is built and sent.
            Executed?.Invoke(this, EventArgs.Empty);

            var registerModel = new RegisterModel
            {
                BuildingNumber = Building,
                City = City,
                Email = Email,
                FirstName = FirstName,
                InstitutionName = ClientName,
                LastName = LastName,
                Password = Password1,
                UserName = Login,
                Phone = Phone,
                PostCode = PostalCode,
                PremisesNumber = Local,
                Street = Street
            };

            // The handlers are kept in one-element arrays so each lambda, once assigned, can read
            // both delegates (its own included) to unsubscribe them.
            VoidEventHandler[] userListChanged = { null };
            EventHandler<WebServiceExceptionEventArgs>[] userManagerErrorOccured = { null };
            // Whichever event fires first detaches both handlers, so this request reacts once and
            // later events on the shared UserManager.Current do not reach this command.
            userManagerErrorOccured[0] = (sender, args) =>
            {
                UserManager.Current.UsersListChanged -= userListChanged[0];
                UserManager.Current.ErrorOccured -= userManagerErrorOccured[0];
                ErrorOccurred?.Invoke(this, args);
            };
            userListChanged[0] = () =>
            {
                UserManager.Current.UsersListChanged -= userListChanged[0];
                UserManager.Current.ErrorOccured -= userManagerErrorOccured[0];
                UserListChanged?.Invoke();
            };
            // Both handlers are attached before AddSupervisor, so an event raised during the call
            // is not missed.
            UserManager.Current.ErrorOccured += userManagerErrorOccured[0];
            UserManager.Current.UsersListChanged += userListChanged[0];

            UserManager.Current.AddSupervisor(registerModel, LicenceUid);
        }
        /// <summary>
        /// Raised when the manager reports a changed user list after AddSupervisor.
        /// </summary>
        internal event VoidEventHandler UserListChanged;

        /// <summary>
        /// Valid removes the property's entry and invalid stores the message, replacing any earlier
        /// one for that property.
        /// </summary>
        private void SetValidationResult(string property, bool valid, string error)
        {
            if (valid)
                Errors.Remove(property);
            else
                Errors[property] = error;

            // "Item[]" is the WPF name for an indexer change, so every binding that reads errors
            // through this[...] re-queries.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            // Dispatcher.Invoke runs the handlers synchronously on the UI thread, where WPF
            // command sources re-call CanExecute.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { CanExecuteChanged?.Invoke(this, EventArgs.Empty); }));
        }

        /// <summary>
        /// Joins all messages one per line, and returns null when there are none.
        /// </summary>
        public string Error { get { return Errors.Count > 0 ? string.Join(Environment.NewLine, Errors.Values) : null; } }
        /// <summary>
        /// Returns the stored message for the column, or null when that property has no error.
        /// </summary>
        public string this[string columnName] { get { return Errors.ContainsKey(columnName) ? Errors[columnName] : null; } }
    }
}
