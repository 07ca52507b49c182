/*
 * Common base for one row of a serial operation: it wraps a model item implementing
 * ISerialOperationItem and exposes its ordinal number, operation type, status and errors as
 * bindable properties. Setters write straight to the model and raise PropertyChanged, so the model
 * holds the data; only IsSelected lives in the view model. The serial-operations loop marks rows
 * selected and reads HasError after each write, while subclasses add their own fields over the
 * same model.
 */
using At.Application.Elf2Serwis.SerialOperations.Model;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.SerialOperations.Model.Interfaces;
using GalaSoft.MvvmLight;
using System;
using System.ComponentModel.DataAnnotations;

namespace At.Application.Elf2Serwis.SerialOperations.Views
{
    public abstract class SerialOperationItemBaseViewModel : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Rejecting null lets every property dereference the model without further checks.
        /// </summary>
        protected SerialOperationItemBaseViewModel(ISerialOperationItem serialOperationItem)
        {
            if (serialOperationItem == null)
                throw new ArgumentNullException("serialOperationItem");

            SerialOperationItem = serialOperationItem;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Set only in the constructor; subclasses hide it with a typed property that casts this
        /// same instance.
        /// </summary>
        protected ISerialOperationItem SerialOperationItem { get; private set; }

        public SerialOperationType OperationType
        {
            get { return SerialOperationItem.OperationType; }
        }

        public uint OrdinalNumber
        {
            get { return SerialOperationItem.OrdinalNumber; }
            set
            {
                if (value == SerialOperationItem.OrdinalNumber)
                    return;

                SerialOperationItem.OrdinalNumber = value;
                RaisePropertyChanged("OrdinalNumber");
            }
        }

        /// <summary>
        /// View-only state, not stored in the model; the write loop selects each row it reaches and
        /// starts from the first selected row.
        /// </summary>
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value == _isSelected)
                    return;

                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public bool HasError
        {
            get { return SerialOperationItem.HasError; }
        }

        public SerialOperationStatus Status
        {
            get { return SerialOperationItem.Status; }
            set
            {
                if (value == SerialOperationItem.Status)
                    return;

                SerialOperationItem.Status = value;
                RaisePropertyChanged("Status");
            }
        }

        /// <summary>
        /// No equality check: the setter always notifies, and also raises HasError because that
        /// value is read from the model and can change with it.
        /// </summary>
        public String ErrorList
        {
            get { return SerialOperationItem.ErrorList; }
            set
            {
                SerialOperationItem.ErrorList = value;
                RaisePropertyChanged("ErrorList");
                RaisePropertyChanged("HasError");
            }
        }

        #endregion Properties

        public override void Cleanup()
        {
            SerialOperationItem.Dispose();
            base.Cleanup();
        }

        /// <summary>
        /// Raises the same two notifications as the ErrorList setter so bindings refresh after the
        /// model clears its errors.
        /// </summary>
        public void ClearErrors()
        {
            SerialOperationItem.ClearErrors();
            RaisePropertyChanged("ErrorList");
            RaisePropertyChanged("HasError");
        }
    }
}
