/*
 * Edits one EmployeeMyView in a dialog that both adds new users (Id 0) and updates existing ones.
 * Most properties pass straight through to the wrapped User. Setting User raises change
 * notifications for every wrapped field and for both visibility properties. The supervisor flag
 * taken from that user decides which grid is shown and whether the client and address fields are
 * validated. Each IDataErrorInfo lookup records or clears that property's message in a dictionary;
 * Error joins the messages, and the save command is enabled only while there are none. Saving
 * subscribes to UsersListChanged, and the first list change after that unsubscribes and closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using At.Application.Controls.Validation;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Controls.Authorization.ViewModels
{
    public class EditUserWindowViewModel : ViewModelBase, IDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Maps property name to its current error message. The indexer adds and removes entries as
        /// bindings query it, so only properties that have been validated at least once are
        /// reflected here.
        /// </summary>
        readonly Dictionary<string, string> _errors = new Dictionary<string, string>();
        private bool _forSupervisor;
        private EmployeeMyView _user;
        private RelayCommand _closeCommand;
        private RelayCommand _saveCommand;
        private string _title;

        public EmployeeMyView User
        {
            get { return _user; }
            set
            {
                _user = value;
                // A null user, or a null IsSuperVisor, counts as not a supervisor. The flag
                // changes only when User is replaced.
                _forSupervisor = value!=null && value.IsSuperVisor.GetValueOrDefault();
                RaisePropertyChanged("ClientGridVisibility");
                RaisePropertyChanged("PermissionsGridVisibility");
                RaisePropertyChanged("FirstName");
                RaisePropertyChanged("LastName");
                RaisePropertyChanged("Login");
                RaisePropertyChanged("Email");
                RaisePropertyChanged("ClientName");
                RaisePropertyChanged("Building");
                RaisePropertyChanged("PostCode");
                RaisePropertyChanged("City");
                RaisePropertyChanged("Street");
                RaisePropertyChanged("Local");
                RaisePropertyChanged("Phone");
                RaisePropertyChanged("User");
            }
        }

        /// <summary>
        /// These wrappers read and write User directly, with no local copy, so edits land on the
        /// same object that OnSave sends.
        /// </summary>
        public string FirstName
        {
            get { return User.FirstName; }
            set
            {
                User.FirstName = value;
                RaisePropertyChanged("FirstName");
            }
        }
        public string LastName
        {
            get { return User.LastName; }
            set
            {
                User.LastName = value;
                RaisePropertyChanged("LastName");
            }
        }
        public string Login
        {
            get { return User.UserName; }
            set
            {
                User.UserName = value;
                RaisePropertyChanged("Login");
            }
        }
        public string Email
        {
            get { return User.Email; }
            set
            {
                User.Email = value;
                RaisePropertyChanged("Email");
            }
        }
        public string ClientName
        {
            get { return User.InstitutionName; }
            set
            {
                User.InstitutionName = value;
                RaisePropertyChanged("ClientName");
            }
        }
        public string Building
        {
            get { return User.BuildingNumber; }
            set
            {
                User.BuildingNumber = value;
                RaisePropertyChanged("Building");
            }
        }
        public string PostCode
        {
            get { return User.PostCode; }
            set
            {
                User.PostCode = value;
                RaisePropertyChanged("PostCode");
            }
        }
        public string City
        {
            get { return User.City; }
            set
            {
                User.City = value;
                RaisePropertyChanged("City");
            }
        }
        public string Street
        {
            get { return User.Street; }
            set
            {
                User.Street = value;
                RaisePropertyChanged("Street");
            }
        }
        public string Local
        {
            get { return User.PremisesNumber; }
            set
            {
                User.PremisesNumber = value;
                RaisePropertyChanged("Local");
            }
        }
        public string Phone
        {
            get { return User.Phone; }
            set
            {
                User.Phone = value;
                RaisePropertyChanged("Phone");
            }
        }
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }
        /// <summary>
        /// Exactly one of the two grids is visible: supervisors see the client grid, and everyone
        /// else sees the permissions grid.
        /// </summary>
        public Visibility ClientGridVisibility
        {
            get { return _forSupervisor ? Visibility.Visible : Visibility.Collapsed; }
        }
        public Visibility PermissionsGridVisibility
        {
            get { return _forSupervisor ?Visibility.Collapsed: Visibility.Visible; }
        }


        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(OnSave, CanSave)); }
        }
        public RelayCommand CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                _closeCommand = value;
                RaisePropertyChanged("CloseCommand");
            }
        }

        public string Error
        {
            get
            {
                // If FirstName and Email both fail, for example, the result is their two messages
                // on separate lines. With no entries it returns null, which CanSave treats as
                // valid.
                return _errors.Count > 0 ? (string.Join(Environment.NewLine, _errors.Values)) : null;
            }
        }
        /// <summary>
        /// Returns string.Empty, not null, when the property passes. Every call also updates
        /// _errors and re-queries the save command, so validating is not side-effect free.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var result = string.Empty;
                switch (columnName)
                {
                    case "FirstName":
                        result = FirstName.IsValidText(2, 256, null) ? string.Empty : LanguageProvider.GetString("EUW_Info1");
                        break;
                    case "LastName":
                        result = LastName.IsValidText(2, 256, null) ? string.Empty : LanguageProvider.GetString("EUW_Info2");
                        break;
                    case "Login":
                        result = Login.IsValidLogin() ? string.Empty : LanguageProvider.GetString("EUW_Info3");
                        break;
                    case "Email":
                        result = Email.IsValidEmail() ? string.Empty : LanguageProvider.GetString("EUW_Info4");
                        break;
                    case "ClientName":
                        // For non-supervisors, the client and address checks are skipped. result
                        // stays empty, so any stale entry for that property is removed from
                        // _errors.
                        if (!_forSupervisor) break;
                        result = ClientName.IsValidText(1, 256, null) ? string.Empty : LanguageProvider.GetString("EUW_Info5");
                        break;
                    case "Building":
                        if (!_forSupervisor) break;
                        result = Building.IsValidText(1, 256, null) ? string.Empty : LanguageProvider.GetString("EUW_Info6");
                        break;
                    case "City":
                        if (!_forSupervisor) break;
                        result = City.IsValidText(2, 256, null) ? string.Empty : LanguageProvider.GetString("EUW_Info9");
                        break;
                    case "Street":
                        if (_forSupervisor)
                            result = Street.IsValidText(2, 256, null) ? string.Empty : LanguageProvider.GetString("EUW_Info8");
                        break;
                }
                if (string.IsNullOrEmpty(result))
                {
                    _errors.Remove(columnName);
                }
                else
                {
                    _errors[columnName] = result;
                }
                // Because each lookup re-queries CanSave, the save button follows the error
                // dictionary as soon as any binding validates.
                SaveCommand.RaiseCanExecuteChanged();
                return result;
            }
        }
        public void Dispose()
        {
            UserManager.Current.UsersListChanged -= OnUserListChanged;
            GC.SuppressFinalize(this);
        }

        private void OnSave()
        {
            // Removing before adding keeps a single subscription, even if Save is pressed
            // repeatedly before the list changes.
            UserManager.Current.UsersListChanged -= OnUserListChanged;
            UserManager.Current.UsersListChanged += OnUserListChanged;
            // Passing true rebuilds PermissionProfileInfos from only the views whose CanUseApp is
            // set, before the user is sent.
            User.UpdateEmployeeView(true);
            // Id 0 marks a user that has not been stored yet, so it is added; any other Id is
            // updated.
            if (User.Id == 0)
                UserManager.Current.AddUser(User);
            else
                UserManager.Current.UpdateUser(User);
        }

        private bool CanSave()
        {
            return string.IsNullOrEmpty(Error);
        }

        /// <summary>
        /// The handler is attached only in OnSave, so list changes before a save never close the
        /// dialog; it detaches itself on its first call.
        /// </summary>
        private void OnUserListChanged()
        {
            UserManager.Current.UsersListChanged -= OnUserListChanged;
            _closeCommand?.Execute(null);
        }
      
    }
}
