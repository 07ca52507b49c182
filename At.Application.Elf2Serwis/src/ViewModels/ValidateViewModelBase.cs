/*
 * Keeps one error message per property behind INotifyDataErrorInfo; HasErrors counts stored errors
 * even while EnableTrackError is off, so a form can be refused before the view shows any error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalaSoft.MvvmLight;

namespace At.Application.Elf2Serwis.ViewModels
{
    /// <summary>
    /// ViewModelBase that keeps validation errors per property; the view is told of them only once
    /// EnableTrackError is set (e.g. on the first Accept), so a fresh form shows no errors.
    /// </summary>
    public abstract class ValidateViewModelBase : ViewModelBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// AddError replaces an earlier message for the same property, so each property holds at
        /// most one.
        /// </summary>
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();
        private bool _enableTrackError;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool EnableTrackError
        {
            get => _enableTrackError;
            set
            {
                if (_enableTrackError == value)
                    return;
                _enableTrackError = value;
                // Toggling tracking re-announces every stored property so the view asks GetErrors
                // again and shows or drops them; the keys are copied first.
                foreach (var key in _errors.Keys.ToList())
                    OnErrorsChanged(key);
            }
        }

        public bool HasErrors => _errors.Count > 0;

        public IEnumerable GetErrors(string propertyName)
        {
            // Null rather than an empty list when tracking is off, the name is null, or the
            // property has no error.
            if (!EnableTrackError || propertyName == null || !_errors.TryGetValue(propertyName, out var error))
                return null;
            return new[] { error };
        }

        protected void AddError(string propertyName, string error)
        {
            _errors[propertyName] = error;
            OnErrorsChanged(propertyName);
        }

        protected void RemoveError(string propertyName)
        {
            if (_errors.Remove(propertyName))
                OnErrorsChanged(propertyName);
        }

        private void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            // HasErrors is re-raised on every add or removal, even when its value stays the same.
            RaisePropertyChanged(nameof(HasErrors));
        }
    }
}
