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
        private static bool _saveCompleted;
        public override uint[] AvailableRates { get; } = { 150, 300, 600, 1200, 2400, 4800, 9600, 19200 };
        public override string Name { get; } = LanguageManager.Current.GetString("MODBus_Control_Header");
        
        public ModBusConfigViewModel()
        {
            HeatMeterManager.Current.ModBusConfigurationService.ReadParameter -= ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ModBusConfigurationService.ReadParameter += ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
            _saveCompleted = false;
        }

        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            NetworkNumber = null;
            if(_saveCompleted) Parity = false;
            UartSpeed = null;
            _saveCompleted = false;
        }

        private void ModBusConfigurationService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is ModbusParametersReadEventArgs frame)) return;

            NetworkNumber = frame.Address == 0 ? (byte?) 1 : 
                frame.Address > 247 ? (byte?) 247 : 
                frame.Address;
            Parity = frame.Parity == Parities.Enabled;
            SetViewModelSpeed(frame.BaudRate);
        }

        private void ModBusConfigViewModel_Completed(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs.ErrorCode != ErrorCodes.None) throw new Exception(LanguageManager.String(responseEventArgs.ErrorCode));
            _saveCompleted = true;
        }

        private void SetViewModelSpeed(ModbusBaudRates value)
        {
            switch (value)
            {
                case ModbusBaudRates.Baud150:
                    UartSpeed = 150;
                    break;
                case ModbusBaudRates.Baud300:
                    UartSpeed = 300;
                    break;
                case ModbusBaudRates.Baud600:
                    UartSpeed = 600;
                    break;
                case ModbusBaudRates.Baud1200:
                    UartSpeed = 1200;
                    break;
                case ModbusBaudRates.Baud2400:
                    UartSpeed = 2400;
                    break;
                case ModbusBaudRates.Baud4800:
                    UartSpeed = 4800;
                    break;
                case ModbusBaudRates.Baud9600:
                    UartSpeed = 9600;
                    break;
                case ModbusBaudRates.Baud19200:
                    UartSpeed = 19200;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        protected override void OnAcceptCommand()
        {
            if (!Frame.IsValid)return;

            try
            {
                if (Frame.ShouldBeSave(FrameTemp))
                {
                    // Zapisywany jest standardowo parametr ModBus
                    HeatMeterManager.Current.SetModbusModel(Frame).Completed += ModBusConfigViewModel_Completed;
                }
            }
            catch (Exception ex)
            {
                DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }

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

        protected override void SetModelSpeed(uint? value)
        {
            if (value.HasValue)
            {
                if (value == 150)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud150;
                }
                if (value == 300)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud300;
                }
                if (value == 600)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud600;
                }
                if (value == 1200)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud1200;
                }
                if (value == 2400)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud2400;
                }
                if (value == 4800)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud4800;
                }
                if (value == 9600)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud9600;
                }
                if (value == 19200)
                {
                    Frame.UartSpeed = ModbusBaudRates.Baud19200;
                }
            }
        }

        public override ParameterCloneable GetFrame()
        {
            return new ModBusModel();
        }

        public override void Cleanup()
        {
            HeatMeterManager.Current.ModBusConfigurationService.ReadParameter -= ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }
    }
}
