/*
 * Drives a change-password dialog. Three password fields are checked through IDataErrorInfo. The
 * save command stays disabled until all three are non-empty and pass their checks, and the status
 * line shows either a localized prompt or the first failing check's message. On save, the view
 * model subscribes to UserManager's error and success events and asks UserManager to change the
 * password. A failure puts the reported message into Status, while success unsubscribes, clears
 * the current user and runs the CloseCommand supplied by the owner; Dispose detaches both handlers
 * if no reply arrived.
 */
using System;
using System.ComponentModel;
using At.Application.Controls.Validation;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Core.Services;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Controls.Authorization.ViewModels
{
	internal class ChangePasswordWindowViewModel : ViewModelBase, IDataErrorInfo, IDisposable
	{
		/// <summary>
		/// The starting status is the same localized prompt that CanSave shows while any field is
		/// empty.
		/// </summary>
		private string _status = LanguageManager.Current["ChangePass_L4"];
		/// <summary>
		/// Holds the message from the most recent indexer lookup, because every lookup overwrites
		/// it; Error exposes it and CanSave copies it into Status.
		/// </summary>
		private string _error;
		private string _oldPassword;
        private string _newPassword;
        private string _newPassword2;
        private RelayCommand _closeCommand;
	    private RelayCommand _saveCommand;
        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                _oldPassword = value;
                RaisePropertyChanged("OldPassword");
                // Raising NewPassword2 again makes its binding re-run the indexer check for that
                // field, but only once the user has typed a confirmation.
                if (!string.IsNullOrEmpty(NewPassword2))
                    RaisePropertyChanged("NewPassword2");
                // Whether the command is enabled depends on all three fields, so every setter asks
                // it to re-query CanSave.
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                _newPassword = value;
                RaisePropertyChanged("NewPassword");
                if (!string.IsNullOrEmpty(NewPassword2))
                    RaisePropertyChanged("NewPassword2");
                // "Item[]" tells WPF that indexer results changed, so every bound error lookup is
                // refreshed.
                RaisePropertyChanged("Item[]");
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        public string NewPassword2
        {
            get { return _newPassword2; }
            set
            {
                _newPassword2 = value;
                RaisePropertyChanged("NewPassword2");
                RaisePropertyChanged("Item[]");
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }

        public RelayCommand SaveCommand {
	        // The command is created lazily on first access, which is why the setters can call
	        // SaveCommand.RaiseCanExecuteChanged before any binding has touched it.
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
            get { return _error; }
        }

       
        /// <summary>
        /// Returns the localized error text for the named property, or null when it passes. As a
        /// side effect, it stores the result in _error. Names without a case also return null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "OldPassword":
                        {
                            if (!OldPassword.IsValidText(1, 256, null))
                                return _error = LanguageProvider.GetString("ChangePass_Info1");
                            break;
                        }

                    case "NewPassword":
                        {
                            if (!NewPassword.IsValidText(1, 256, null))
                                return _error = LanguageProvider.GetString("ChangePass_Info1");
                            break;
                        }
                    case "NewPassword2":
                        {
                            // string.Equals treats two nulls as equal, so an empty confirmation
                            // matches an empty new password; CanSave rejects that case earlier
                            // with its empty check.
                            if (!string.Equals(NewPassword, NewPassword2))
                                return _error = LanguageProvider.GetString("ChangePass_Info2");
                            break;
                        }
                }
                return _error = null;
            }
        }
        public ChangePasswordWindowViewModel()
        {

        }
	    
	    public void Dispose()
	    {
	        UserManager.Current.ErrorOccured -= OnErrorOccured;
	        UserManager.Current.WebOperationSuccessful -= OnWebOperationSuccessful;
        }

	    internal void CleanTextFields()
	    {
	        // Assignment runs right to left: NewPassword2 is cleared first, so the NewPassword and
	        // OldPassword setters no longer re-raise NewPassword2.
	        OldPassword = NewPassword = NewPassword2 = null;
	    }

	    private void OnSave()
	    {
	        // Removing before adding keeps a single subscription per handler, even if Save runs
	        // several times before a reply.
	        UserManager.Current.ErrorOccured -= OnErrorOccured;
	        UserManager.Current.ErrorOccured += OnErrorOccured;
	        UserManager.Current.WebOperationSuccessful -= OnWebOperationSuccessful;
	        UserManager.Current.WebOperationSuccessful += OnWebOperationSuccessful;
	        UserManager.Current.ChangePassword(OldPassword, NewPassword);
	    }

	    private bool CanSave()
	    {
	        // CanSave also sets Status as a side effect, so each re-query of the command refreshes
	        // the status line.
	        var isEmpty = string.IsNullOrEmpty(OldPassword) || string.IsNullOrEmpty(NewPassword) ||
	                      string.IsNullOrEmpty(NewPassword2);
	        if (isEmpty)
	        {
	            Status = LanguageManager.Current["ChangePass_L4"];
	            return false;
	        }
            // The && chain stops at the first failing lookup, leaving its message in _error. For
            // example, if OldPassword fails, Status becomes ChangePass_Info1's text; if all three
            // pass, the last lookup sets _error to null and Status becomes null.
            var result = !isEmpty && string.IsNullOrEmpty(this["OldPassword"]) &&
                         string.IsNullOrEmpty(this["NewPassword"]) &&
                         string.IsNullOrEmpty(this["NewPassword2"]);
            Status = Error;
            return result;
	    }

	    private void OnWebOperationSuccessful()
	    {
	        UserManager.Current.ErrorOccured -= OnErrorOccured;
            UserManager.Current.WebOperationSuccessful -= OnWebOperationSuccessful;
            // On success the current user is cleared before the owner-supplied close command runs;
            // if no CloseCommand was set, nothing closes.
            UserManager.Current.CurrentUser = null;
            _closeCommand?.Execute(null);
	    }

	    /// <summary>
	    /// The handlers stay attached after an error, so the user can correct the input and save
	    /// again.
	    /// </summary>
	    private void OnErrorOccured( object o, WebServiceExceptionEventArgs args)
	    {
	        Status = args.Message;
	    }
	}
}
