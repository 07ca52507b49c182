/*
 * Binds the tool bar connection settings to an IToolBarSettings object. Most properties read and
 * write straight through it and notify only on real changes. Manager events for transmission type
 * and network number become property notifications, and a permission change can clamp the network
 * number. The IP address is checked by indexing the settings object by property name, and any
 * non-null result becomes a validation error. Cleanup removes the three event subscriptions.
 */
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Interfaces;
using At.Application.Elf2Serwis.ViewModels;
using Elf2Serwis.Models;
using System.IO.Ports;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public class ToolBarViewModel : ValidateViewModelBase
    {
        private IToolBarSettings _manager;
        /// <summary>
        /// These are the baud rates offered for UartSpeed; the setter itself accepts any value.
        /// </summary>
        public uint[] AvailableRates { get; } = new uint[] { 300, 600, 1200, 2400, 4800, 9600 };
        private bool _isInternetPanelVisibility;

        public ToolBarViewModel(IToolBarSettings manager)
        {
            _manager = manager;

            // Unsubscribing in case of resetting the application
            _manager.TransmisionTypeChanged -= _manager_TransmisionTypeChanged;
            _manager.TransmisionTypeChanged += _manager_TransmisionTypeChanged;
            _manager.NetworkNumberChanged += _manager_NetworkNumberChanged;

            PermissionManager.Current.PermissionChange += Current_PermissionChange;

            // Without the HigherNetworkNumber permission, numbers above 250 are clamped: 251
            // becomes 250, and 250 or below is kept. The same check runs again on every permission
            // change.
            if (!PermissionManager.Current.HasPermission(Permission.HigherNetworkNumber) && this._manager.NetworkNumber > 250)
            {
                this.NetworkNumber = 250;
            }
        }

        private void Current_PermissionChange()
        {
            if (!PermissionManager.Current.HasPermission(Permission.HigherNetworkNumber) && this._manager.NetworkNumber > 250)
            {
                this.NetworkNumber = 250;
            }
        }


        #region IToolBar

        #region Properties

        public bool IsInternetPanelVisibility
        {
            // Computed from the settings, so a change is announced only through the manager's
            // TransmisionTypeChanged event, which raises notifications for both panel flags.
            get { return _manager.TransmissionType == TransmissionTypes.Internet; }
        }
        public bool IsMbusPanelVisibility
        {
            get { return _manager.TransmissionType == TransmissionTypes.MBus; }
        }
        public byte NetworkNumber
        {
            get
            {
                return _manager.NetworkNumber;
            }
            set
            {
                if (_manager.NetworkNumber == value)
                {
                    return;
                }

                _manager.NetworkNumber = value;
                RaisePropertyChanged("NetworkNumber");
            }
        }

        public uint UartSpeed
        {
            get
            {
                return _manager.UartSpeed;

            }
            set
            {
                if (_manager.UartSpeed == value)
                {
                    return;
                }

                _manager.UartSpeed = value;
                RaisePropertyChanged("UartSpeed");
            }
        }

        public string SerialPort
        {
            get
            {
                return _manager.SerialPort;
            }
            set
            {
                if (_manager.SerialPort == value)
                {
                    return;
                }

                _manager.SerialPort = value;
                RaisePropertyChanged("SerialPort");
            }
        }

        public string[] AvailablePorts
        {
            get
            {
                // Asks the system each time it is read, so ports added later show up on the next
                // read.
                return System.IO.Ports.SerialPort.GetPortNames();
            }
        }

        public string IpAddress
        {
            get
            {
                return _manager.IpAddress;
            }
            set
            {
                if (_manager.IpAddress == value)
                {
                    return;
                }

                _manager.IpAddress = value;
                // Validation runs after the value is stored, so the settings object checks the new
                // address before the change notification goes out.
                this.OnValidate(nameof(IpAddress));
                RaisePropertyChanged("IpAddress");
            }
        }

        public ushort InternetPort
        {
            get
            {
                return _manager.InternetPort;
            }
            set
            {
                if (_manager.InternetPort == value)
                {
                    return;
                }

                _manager.InternetPort = value;
                RaisePropertyChanged("InternetPort");
            }
        }

        private void _manager_TransmisionTypeChanged(TransmissionTypes type)
        {
            RaisePropertyChanged("IsInternetPanelVisibility");
            RaisePropertyChanged("IsMbusPanelVisibility");
        }

        private void _manager_NetworkNumberChanged(byte networkNumber)
        {
            RaisePropertyChanged("NetworkNumber");
        }

        /// <summary>
        /// The settings indexer returns an error message or null. The old error is always removed
        /// first, so a valid value clears it. Only IpAddress calls this.
        /// </summary>
        private void OnValidate(string propertyName)
        {
            var value = _manager[propertyName];
            RemoveError(propertyName);

            if (value != null)
            {
                AddError(propertyName, value);
            }
        }

        #endregion
        #endregion



        #region ITransmitter

        public override void Cleanup()
        {
            // Removes the handlers added in the constructor, so the settings object and
            // PermissionManager stop calling this instance.
            _manager.TransmisionTypeChanged -= _manager_TransmisionTypeChanged;
            _manager.NetworkNumberChanged -= _manager_NetworkNumberChanged;
            PermissionManager.Current.PermissionChange -= Current_PermissionChange;
            base.Cleanup();
        }
        #endregion
    }
}
