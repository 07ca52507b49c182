/*
 * View model for the Modbus settings panel, fed by Modbus configuration reads and device changes
 * from the shared HeatMeterManager. Read frames fill NetworkNumber, clamped to 1..247, along with
 * Parity and UartSpeed, which here includes 19200. Accept writes the frame when it is valid and
 * changed, without waiting for the result. A static flag is set only by a successful completion
 * and decides whether a device change clears Parity. Cleanup detaches both handlers.
 */
using System;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using At.Application.Elf2Serwis.Languages;
using AT.Protocols.Pt012018.Enums;

namespace At.Application.Elf2Serwis.Panel.Bus
{
    public class ModBusConfigViewModel : BaseBusViewModel<ModBusModel>
    {
        /// <summary>
        /// Static and shared across instances. It is set true only on a successful save and reset
        /// by the constructor and by each device change.
        /// </summary>
        private static bool _saveCompleted;
        /// <summary>
        /// Overrides the base list to add 19200, which SetModelSpeed and SetViewModelSpeed both
        /// map.
        /// </summary>
        public override uint[] AvailableRates { get; } = { 150, 300, 600, 1200, 2400, 4800, 9600, 19200 };
        public override string Name { get; } = LanguageManager.Current.GetString("MODBus_Control_Header");
        
        public ModBusConfigViewModel()
        {
            // Each -= before += keeps this instance from being subscribed twice. It does not
            // affect handlers of other instances.
            HeatMeterManager.Current.ModBusConfigurationService.ReadParameter -= ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ModBusConfigurationService.ReadParameter += ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
            _saveCompleted = false;
        }

        /// <summary>
        /// Clears the fields for the new device. Parity is cleared only after a successful save,
        /// and then the flag is reset. No firmware check applies here.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            NetworkNumber = null;
            if(_saveCompleted) Parity = false;
            UartSpeed = null;
            _saveCompleted = false;
        }

        private void ModBusConfigurationService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Other event-args types are ignored.
            if (!(responseEventArgs is ModbusParametersReadEventArgs frame)) return;

            // Clamps the address into 1..247. For example, 0 becomes 1, 250 becomes 247 and 100
            // stays 100.
            NetworkNumber = frame.Address == 0 ? (byte?) 1 : 
                frame.Address > 247 ? (byte?) 247 : 
                frame.Address;
            // True only for even parity.
            Parity = frame.Parity == Parities.Even;
            SetViewModelSpeed(frame.BaudRate);
        }

        /// <summary>
        /// On error it shows an alert and returns without setting the flag, so a failed save never
        /// counts as completed.
        /// </summary>
        private void ModBusConfigViewModel_Completed(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs.ErrorCode != ErrorCodes.None)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String(responseEventArgs.ErrorCode), LanguageManager.Current.GetString("Exception_ErrorTitle"));
                return;
            }
            _saveCompleted = true;
        }

        /// <summary>
        /// Maps the protocol enum to bits per second. For example, BaudRate19200 gives 19200.
        /// Unmapped values throw.
        /// </summary>
        private void SetViewModelSpeed(ModbusBaudRates value)
        {
            switch (value)
            {
                case ModbusBaudRates.BaudRate150:
                    UartSpeed = 150;
                    break;
                case ModbusBaudRates.BaudRate300:
                    UartSpeed = 300;
                    break;
                case ModbusBaudRates.BaudRate600:
                    UartSpeed = 600;
                    break;
                case ModbusBaudRates.BaudRate1200:
                    UartSpeed = 1200;
                    break;
                case ModbusBaudRates.BaudRate2400:
                    UartSpeed = 2400;
                    break;
                case ModbusBaudRates.BaudRate4800:
                    UartSpeed = 4800;
                    break;
                case ModbusBaudRates.BaudRate9600:
                    UartSpeed = 9600;
                    break;
                case ModbusBaudRates.BaudRate19200:
                    UartSpeed = 19200;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// An invalid frame returns at once, with no message and no write.
        /// </summary>
        protected override void OnAcceptCommand()
        {
            if (!Frame.IsValid)return;

            try
            {
                // Only changed values are sent. The Completed handler is attached after
                // SetModbusModel returns, and the method does not wait for it.
                if (Frame.ShouldBeSave((ModBusModel)FrameTemp))
                {
                    // Zapisywany jest standardowo parametr ModBus
                    HeatMeterManager.Current.SetModbusModel(Frame).Completed += ModBusConfigViewModel_Completed;
                }
            }
            catch (Exception ex)
            {
                // An exception from the write is shown as an alert and is not rethrown.
                DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }

        /// <summary>
        /// Re-raises notifications so the bindings reread the values. The speed is restored from
        /// the frame or cleared when the frame has none.
        /// </summary>
        protected override void OnCancelCommand()
        {
            RaisePropertyChanged(nameof(NetworkNumber));
            RaisePropertyChanged(nameof(Parity));
            if (Frame.UartSpeed.HasValue)
            {
                SetViewModelSpeed(Frame.UartSpeed.Value);
            }
            else
            {
                UartSpeed = null;
            }
            RaisePropertyChanged(nameof(UartSpeed));
        }

        /// <summary>
        /// Null or unlisted values leave Frame.UartSpeed unchanged. At most one branch matches, so
        /// a listed value such as 4800 sets BaudRate4800.
        /// </summary>
        protected override void SetModelSpeed(uint? value)
        {
            if (value.HasValue)
            {
                if (value == 150)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate150;
                }
                if (value == 300)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate300;
                }
                if (value == 600)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate600;
                }
                if (value == 1200)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate1200;
                }
                if (value == 2400)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate2400;
                }
                if (value == 4800)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate4800;
                }
                if (value == 9600)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate9600;
                }
                if (value == 19200)
                {
                    Frame.UartSpeed = ModbusBaudRates.BaudRate19200;
                }
            }
        }

        /// <summary>
        /// Returns a fresh, empty ModBusModel each time it is called.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new ModBusModel();
        }

        /// <summary>
        /// Detaches the two handlers attached in the constructor before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.ModBusConfigurationService.ReadParameter -= ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }
    }
}
