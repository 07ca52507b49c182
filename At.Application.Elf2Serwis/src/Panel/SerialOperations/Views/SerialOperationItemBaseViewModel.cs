using System;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Interfaces;
using GalaSoft.MvvmLight;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views
{
    /// <summary>
    /// Provides base implementation for serial operation items view models
    /// </summary>
    public abstract class SerialOperationItemBaseViewModel : ViewModelBase
    {
        private bool _isSelected;

        /// <summary>
        /// Initializes the view model
        /// </summary>
        protected SerialOperationItemBaseViewModel(ISerialOperationItem serialOperationItem)
        {
            SerialOperationItem = serialOperationItem ?? throw new ArgumentNullException(nameof(serialOperationItem));
        }

        #region Properties

        #region Private

        /// <summary>
        /// Gets model of the serial operation item 
        /// </summary>
        protected ISerialOperationItem SerialOperationItem { get; }

        #endregion

        #region Public

        /// <summary>
        /// Gets type of serial operation
        /// </summary>
        public SerialOperationType OperationType
        {
            get => SerialOperationItem.OperationType;
        }

        /// <summary>
        /// Gets or set ordinal number of element
        /// </summary>
        public uint OrdinalNumber
        {
            get => SerialOperationItem.OrdinalNumber;
            set
            {
                if (value == SerialOperationItem.OrdinalNumber)
                    return;

                SerialOperationItem.OrdinalNumber = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicates if item is selected in the grid view
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected)
                    return;

                _isSelected = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicates that item has any with error in progress or operation requirements
        /// </summary>
        public bool HasError
        {
            get => SerialOperationItem.HasError;
        }

        /// <summary>
        /// Gets or sets current status of the serial operation item
        /// </summary>
        public SerialOperationStatus Status
        {
            get => SerialOperationItem.Status;
            set
            {
                if (value == SerialOperationItem.Status)
                    return;

                SerialOperationItem.Status = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets serial operation item error list
        /// </summary>
        public string ErrorList
        {
            get => SerialOperationItem.ErrorList;
            set
            {
                SerialOperationItem.ErrorList = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(HasError));
            }
        }

        /// <summary>
        /// Cleanups serial operation item resources
        /// </summary>
        public override void Cleanup()
        {
            SerialOperationItem.Dispose();
            base.Cleanup();
        }

        /// <summary>
        /// Clears the error items from the serial operation item
        /// </summary>
        public void ClearErrors()
        {
            SerialOperationItem.ClearErrors();
            RaisePropertyChanged(nameof(ErrorList));
            RaisePropertyChanged(nameof(HasError));
        }

        #endregion

        #endregion
    }
}
