/*
 * Base view model for a parameter frame. It loads the frame lazily through GetFrame and exposes an
 * accept command gated by the save permission and OnCanAcceptCommand. It follows permission
 * changes from PermissionManager until Cleanup is called.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Model.Controls;

using GalaSoft.MvvmLight.Command;

using System;

namespace At.Application.Elf2Serwis.ViewModels.FramEdit
{
    public abstract class FrameViewModel : ValidateViewModelBase
    {
        private ParameterCloneable _frame;
        private RelayCommand _acceptCommand;

        public string RefreshName { get; } = LanguageManager.Current.GetString("Refresh");

        public virtual string GridName { get; } = "Main";

        public abstract string Name { get; }

        /// <summary>
        /// The first read calls GetFrame and caches the result; setting raises a change notice,
        /// while the lazy load does not.
        /// </summary>
        public ParameterCloneable Frame { get => _frame ?? (_frame = GetFrame()); protected set { _frame = value; RaisePropertyChanged(nameof(Frame)); } }

        public abstract ParameterCloneable GetFrame();
        public RelayCommand AcceptCommand => _acceptCommand ?? (_acceptCommand = new RelayCommand(OnValidateAccept, CanAcceptCommand));


        protected FrameViewModel()
        {
            // This subscription is removed in Cleanup; until then PermissionManager keeps a
            // reference to this view model.
            PermissionManager.Current.PermissionChange += Current_PermissionChange;
        }
        protected virtual void OnPermissionChange()
        {
        }
        protected virtual bool OnCanAcceptCommand()
        {
            return true;
        }
        protected virtual void OnValidateAccept()
        {
            OnAcceptCommand();
        }
        protected abstract void OnAcceptCommand();

        public override void Cleanup()
        {
            PermissionManager.Current.PermissionChange -= Current_PermissionChange;
            base.Cleanup();
        }

        private void Current_PermissionChange()
        {
            // AcceptCommand is refreshed before subclasses react in OnPermissionChange.
            UiHelpers.Invoke(new Action(() => {
                AcceptCommand?.RaiseCanExecuteChanged();
                OnPermissionChange();
            }), true);
        }

        private bool CanAcceptCommand()
        {
            // Both must hold: the save permission and the subclass check, which is true by
            // default.
            return PermissionManager.Current.CanSave && OnCanAcceptCommand();
        }
    }
    public abstract class FrameViewModel<T> : FrameViewModel where T : ParameterCloneable
    {
        /// <summary>
        /// Typed view of Frame; gives null if the cached frame is not a T.
        /// </summary>
        public new T Frame => base.Frame as T;
    }
}
