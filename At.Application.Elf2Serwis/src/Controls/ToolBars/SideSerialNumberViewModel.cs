/*
 * Shared base for the serial-number side panels. It creates the model of type T and exposes its
 * SerialNumber. It lazily builds read and write commands bound to the subclass's ReadCommand and
 * WriteCommand, and forwards IDataErrorInfo validation to the model.
 */
using System.ComponentModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using At.Application.Elf2Serwis.Models;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public abstract class SideSerialNumberViewModel<T> : ViewModelBase, IDataErrorInfo
        where T : SideSerialNumberModelBase, new()
    {
        protected T _model;
        private RelayCommand _readModeCommand;
        private RelayCommand _writeModeCommand;

        protected abstract void ReadCommand();
        protected abstract void WriteCommand();

        protected SideSerialNumberViewModel()
        {
            // The new() constraint lets the base create the model, so _model is set before any
            // subclass constructor body or property runs.
            _model = new T();
        }

        public uint SerialNumber
        {
            get { return _model.SerialNumber; }
            set
            {
                if (value == _model.SerialNumber)
                    return;
                _model.SerialNumber = value;
                RaisePropertyChanged(nameof(SerialNumber));
            }
        }


        public RelayCommand ReadModeCommand
        {
            // Each command is created on first access and the same instance is reused afterwards.
            get { return _readModeCommand ?? (_readModeCommand = new RelayCommand(ReadCommand)); }
        }

        public RelayCommand WriteModeCommand
        {
            get { return _writeModeCommand ?? (_writeModeCommand = new RelayCommand(WriteCommand)); }
        }

        #region Implementation of IDataErrorInfo

        public string Error
        {
            // The cast requires the model type to implement IDataErrorInfo; otherwise these
            // getters throw InvalidCastException.
            get { return ((IDataErrorInfo) _model).Error; }
        }

        public string this[string columnName]
        {
            get { return ((IDataErrorInfo) _model)[columnName]; }
        }

        #endregion
    }
}
