/*
 * Adds an edit mode with snapshot and rollback to a frame view model. Entering edit mode clones
 * the current Frame into a snapshot, and Cancel puts a clone of the snapshot back and calls
 * OnCancelCommand. Accept validates the frame, checks the save permission, then starts a device
 * check. Its Completed handler accepts, asks the user when the device has changed, or reports that
 * the heat meter did not respond. Commands refresh their enabled state whenever edit mode or
 * permissions change.
 */
using System;

using GalaSoft.MvvmLight.Command;

using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Services.Models;
using System.Windows;

namespace At.Application.Elf2Serwis.ViewModels.FramEdit
{
    public abstract class FrameEditViewModel : FrameViewModel
    {
        private bool _isEditMode;
        /// <summary>
        /// Copy of Frame taken when edit mode starts; Cancel restores from it, so Cancel needs
        /// OnEditModeCommand to have run first.
        /// </summary>
        private ParameterCloneable _frameTemp;

        RelayCommand _editModeCommand;
        RelayCommand _cancelCommand;

        public string EditName { get; } = LanguageManager.Current.GetString("Edit");
        public string CancelName { get; } = LanguageManager.Current.GetString("Cancel");
        public string SaveName { get; } = LanguageManager.Current.GetString("Save");

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                // The change is applied synchronously on the UI thread, and setting the current
                // value does nothing, so no change notice or command refresh is raised.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    if (value == _isEditMode)
                        return;

                    _isEditMode = value;
                    RaisePropertyChanged(nameof(IsEditMode));

                    IsEditModeChange();
                });
            } 
            
        }

        public virtual bool CanEdit
        {
            get
            {
                return !PermissionManager.Current.IsReadOnly;
            }
        }

        public RelayCommand EditModeCommand => _editModeCommand ?? (_editModeCommand = new RelayCommand(OnEditModeCommand, CanEditModeCommand));
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancelCommand));
        protected ParameterCloneable FrameTemp => _frameTemp;

        protected virtual void OnEditModeCommand()
        {
            IsEditMode = true;
            // The snapshot is a clone, so later edits to Frame do not reach it.
            _frameTemp = Frame.Clone();
            EditModeCommand.RaiseCanExecuteChanged();
            AcceptCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
        }

        protected virtual void Cancel()
        {
            // A clone of the snapshot is assigned, so Frame does not share the object held in
            // _frameTemp.
            Frame = _frameTemp.Clone();
            OnCancelCommand();
            IsEditMode = false;
        }
        protected override void OnPermissionChange()
        {
            RaisePropertyChanged(nameof(CanEdit));
            EditModeCommand?.RaiseCanExecuteChanged();
            CancelCommand?.RaiseCanExecuteChanged();
        }
        protected override void OnValidateAccept()
        {
            EnableTrackError = true;
            // A failed validation only refreshes AcceptCommand, which CanAcceptCommand then
            // reports as disabled.
            if (!OnCanAcceptCommand())
            {
                AcceptCommand.RaiseCanExecuteChanged();
                return;
            }

            if (PermissionManager.Current.CanSave == false)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String("NoWritePermission"), LanguageManager.String("Warning"));
                return;
            }

            // The accept itself is left to the Completed handler; edit mode is switched off here
            // rather than there.
            HeatMeterManager.Current.CheckDevice().Completed += FrameEditViewModel_Completed;
            IsEditMode = false;
        }


        protected abstract void OnCancelCommand();

        private void IsEditModeChange()
        {
            EditModeCommand.RaiseCanExecuteChanged();
        }
        private bool CanCancelCommand()
        {
            return IsEditMode;
        }
        private bool CanEditModeCommand()
        {
            return CanEdit && !_isEditMode;
        }

        private void FrameEditViewModel_Completed(CheckDeviceOperation checkDeviceOperation, bool isDeviceChanged)
        {
            // Validation runs again here, so an invalid frame is not accepted from this handler.
            EnableTrackError = true;
            if (!OnCanAcceptCommand())
                return;
            if (checkDeviceOperation != null)
            {
                checkDeviceOperation.Completed -= FrameEditViewModel_Completed;
            }

            if (!checkDeviceOperation.IsSuccessful)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"), LanguageManager.String("Warning"));
            }
            else
            {
                if (isDeviceChanged)
                {
                    // When isDeviceChanged is true, Yes accepts anyway and No rolls back to the
                    // snapshot through Cancel.
                    DialogManager.Current.OnShowQuestion(LanguageManager.String("DeviceChengedQuestionToContinue"), LanguageManager.String("Warning"), new MessageBoxResult[] { MessageBoxResult.Yes, MessageBoxResult.No }, (result) =>
                    {
                        if (result == MessageBoxResult.Yes)
                            OnAcceptCommand();
                        else
                            Cancel();
                    });
                }
                else
                    OnAcceptCommand();
            }
        }
    }

    public abstract class FrameEditViewModel<T> : FrameEditViewModel where T : ParameterCloneable
    {
        /// <summary>
        /// Hides the base Frame with a typed view; the as cast gives null when Frame is not a T.
        /// </summary>
        public new T Frame => base.Frame as T;
    }

}
