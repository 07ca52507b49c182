/*
 * Exposes the side bar connection settings through an ISideBarSettings object, which holds the
 * timeout, interval, parity and transmission type. Three booleans mirror the current transmission
 * type for radio-style bindings. They are refreshed from the settings in the constructor and after
 * each set command, and each refresh leaves exactly one of them true. Each command writes the new
 * type first and then refreshes the booleans.
 */
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Interfaces;
using At.Application.Elf2Serwis.Models;
using Elf2Serwis.Models;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.IO.Ports;
using System.Windows.Input;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public class SideConnectionViewModel : ViewModelBase
    {
        /// <summary>
        /// The settings object backs every property except the three display flags, and it is only
        /// assigned in the constructor.
        /// </summary>
        private ISideBarSettings _manager;

        public SideConnectionViewModel(ISideBarSettings menager)
        {
            this._manager = menager;

            // Starts the flags from whatever type the settings already hold.
            SetCurrentTransmisionType();
        }

        #region Properties

        /// <summary>
        /// These are display state only: setting them from a binding does not change the
        /// transmission type. Only the commands do that.
        /// </summary>
        private bool _isSerialPort;
        private bool _isInternet;
        private bool _isMBusModule;
        public bool IsMBusModule
        {
            get { return _isMBusModule; }
            set
            {
                if (value == _isMBusModule)
                {
                    return;
                }
                _isMBusModule = value;
                RaisePropertyChanged("IsMBusModule");
            }
        }
        public bool IsSerialPort
        {
            get { return _isSerialPort; }
            set
            {
                if (_isSerialPort == value)
                {
                    return;
                }

                _isSerialPort = value;
                RaisePropertyChanged("IsSerialPort");
            }
        }
        public bool IsInternet
        {
            get { return _isInternet; }
            set
            {
                if (_isInternet == value)
                {
                    return;
                }

                _isInternet = value;
                RaisePropertyChanged("IsInternet");
            }
        }

        /// <summary>
        /// Reads and writes go through to the settings object, and a notification is raised only
        /// when the stored value changes.
        /// </summary>
        public uint ResponseTimeout
        {
            get
            {
                return _manager.ResponseTimeout;
            }
            set
            {
                if (_manager.ResponseTimeout == value)
                {
                    return;
                }

                _manager.ResponseTimeout = value;
                RaisePropertyChanged("ResponseTimeout");
            }
        }

        public uint SendingInterval
        {
            get
            {
                return _manager.SendingInterval;
            }
            set
            {
                if (_manager.SendingInterval == value)
                {
                    return;
                }

                _manager.SendingInterval = value;
                RaisePropertyChanged("SendingInterval");
            }
        }

        /// <summary>
        /// Maps only Even and None. Any other parity held in the settings reads as false. The
        /// setter always notifies, even when the value has not changed.
        /// </summary>
        public bool IsParity
        {
            get
            {
                //Returns true when parity is Even, otherwise false
                return _manager.Parity == Parity.Even ? true : false;
            }
            set
            {
                //Sets Parity to Even or None depends off given value
                _manager.Parity = value == true ? Parity.Even : Parity.None;
                RaisePropertyChanged("IsParity");
            }
        }

        /// <summary>
        /// Private, so only this class's commands change the type. They then call
        /// SetCurrentTransmisionType to refresh the flags.
        /// </summary>
        private TransmissionTypes TransmissionTypes
        {
            get
            {
                return _manager.TransmissionType;
            }
            set
            {
                if (_manager.TransmissionType == value)
                {
                    return;
                }

                //Sets the transmission type and notify about its value
                _manager.TransmissionType = value;
                RaisePropertyChanged("TransmissionTypes");
            }
        }

        #endregion


        #region Commands

        /// <summary>
        /// Each read builds a new RelayCommand with no CanExecute condition, so the command is
        /// always enabled.
        /// </summary>
        public ICommand SetMBusTransmissionTypeCommand
        {
            get { return new RelayCommand(SetMBusTransmissionType); }
        }

        public ICommand SetSerialPortTransmissionTypeCommand
        {
            get { return new RelayCommand(SetSerialPortTransmissionType); }
        }

        public ICommand SetInternetTransmissionTypeCommand
        {
            get { return new RelayCommand(SetInternetTransmissionType); }
        }

        #endregion


        #region Methods

        private void SetMBusTransmissionType()
        {
            this.TransmissionTypes = TransmissionTypes.MBus;
            SetCurrentTransmisionType();
        }

        private void SetSerialPortTransmissionType()
        {
            this.TransmissionTypes = TransmissionTypes.SerialPort;
            SetCurrentTransmisionType();
        }

        private void SetInternetTransmissionType()
        {
            this.TransmissionTypes = TransmissionTypes.Internet;
            SetCurrentTransmisionType();
        }

        /// <summary>
        /// Any type other than Internet or MBus, SerialPort included, selects the serial port flag.
        /// For example, MBus sets IsMBusModule to true and clears the other two flags.
        /// </summary>
        private void SetCurrentTransmisionType()
        {
            if (_manager.TransmissionType == TransmissionTypes.Internet)
            {
                IsInternet = true;
                IsSerialPort = false;
                IsMBusModule = false;

            } else if (_manager.TransmissionType == TransmissionTypes.MBus)
            {
                IsInternet = false;
                IsSerialPort = false;
                IsMBusModule = true;

            } else
            {
                IsInternet = false;
                IsSerialPort = true;
                IsMBusModule = false;

            }
        }

        #endregion


    }
}
