/*
 * Shows four thresholds that the critical-thresholds service reads from the meter: battery
 * voltage, ADC low, ADC high and coil damage. It does so only when the firmware version text
 * contains the resource string Version_Elf2.1. Each read response goes through the four
 * properties, which also copy non-null values into the frame. On every device change the firmware
 * check runs again: for other firmware it hides the grid and drops the read subscription, and then
 * the shown values are cleared. The values can't be edited, and accept and cancel do nothing.
 */
using System;
using System.Windows;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using AT.Protocols.Pt012018;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.CriticalThresholds
{
    internal class CriticalThresholdsViewModel : FrameEditViewModel<CriticalThresholdsModel>
    {
        public override string Name { get; } = LanguageManager.Current.GetString("Control_CriticalThresholdsControl_Header");

        /// <summary>
        /// Removing before adding keeps this instance subscribed once; the firmware check may later
        /// drop the read subscription.
        /// </summary>
        public CriticalThresholdsViewModel()
        {
            HeatMeterManager.Current.CriticalThresholdsService.ReadParameter -= CriticalThresholdsService_ReadParameter;
            HeatMeterManager.Current.CriticalThresholdsService.ReadParameter += CriticalThresholdsService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
        }

        /// <summary>
        /// The firmware check runs first, so visibility and subscription match the new device
        /// before its values are cleared.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
          
            RemoveReadingCriticalEventThresholdIfOlderFirmware();

            // The nulls clear only the display; the frame keeps its previous numbers because the
            // setters never write null.
            BatVoltage = null;
            AdcHigh = null;
            AdcLow = null;
            CoilDamage = null;
        }

        private int? _batVoltage;

        /// <summary>
        /// The backing field is what the view shows, and the frame gets the value only when it
        /// isn't null. AdcLow, AdcHigh and CoilDamage follow the same pattern.
        /// </summary>
        public int? BatVoltage
        {
            get => _batVoltage;
            set
            {
                if (value == _batVoltage)
                {
                    return;
                }
                _batVoltage = value;
                if (_batVoltage != null)
                {
                    Frame.BatVoltage = _batVoltage.Value;
                }
                RaisePropertyChanged(() => BatVoltage);
            }
        }

        private int? _adcLow;

        public int? AdcLow
        {
            get => _adcLow;
            set
            {
                if (value == _adcLow)
                {
                    return;
                }
                _adcLow = value;
                if (_adcLow != null)
                {
                    Frame.AdcLow = _adcLow.Value;
                }
                RaisePropertyChanged(() => AdcLow);
            }
        }

        private int? _adcHigh;

        public int? AdcHigh
        {
            get => _adcHigh;
            set
            {
                if (value == _adcHigh)
                {
                    return;
                }
                _adcHigh = value;
                if (_adcHigh != null)
                {
                    Frame.AdcHigh = _adcHigh.Value;
                }
                RaisePropertyChanged(() => AdcHigh);
            }
        }

        private int? _coilDamage;

        public int? CoilDamage
        {
            get => _coilDamage;
            set
            {
                if (value == _coilDamage)
                {
                    return;
                }
                _coilDamage = value;
                if (_coilDamage != null)
                {
                    Frame.CoilDamage = _coilDamage.Value;
                }
                RaisePropertyChanged(() => CoilDamage);
            }
        }

        private Visibility _elf21FirmwareVisibility;

        /// <summary>
        /// Bound to the grid's Visibility. It starts as Visible, the enum's default, until a device
        /// change runs the firmware check, and it notifies on every assignment even when the value
        /// is unchanged.
        /// </summary>
        public Visibility Elf21FirmwareVisibility
        {
            get => _elf21FirmwareVisibility;
            set
            {
                _elf21FirmwareVisibility = value;
                RaisePropertyChanged(() => Elf21FirmwareVisibility);
            }
        }

        /// <summary>
        /// Fixed at false; together with the empty accept and cancel commands, values here come
        /// only from reads.
        /// </summary>
        public override bool CanEdit
        {
            get { return false; }
        }

        /// <summary>
        /// Looked up once per instance; a firmware string containing it counts as the newer
        /// firmware.
        /// </summary>
        private readonly string _elf21Version = LanguageManager.Current.GetString("Version_Elf2.1");

        public override ParameterCloneable GetFrame()
        {
            return new CriticalThresholdsModel();
        }

        public override void Cleanup()
        {
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.CriticalThresholdsService.ReadParameter -= CriticalThresholdsService_ReadParameter;
            base.Cleanup();
           
        }
        
        protected override void OnAcceptCommand()
        {
        }

        protected override void OnCancelCommand()
        {
        }

        /// <summary>
        /// Other event-args types are ignored. Each value passes through its setter, so the view
        /// and the frame are both updated.
        /// </summary>
        private void CriticalThresholdsService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is CriticalEventThresholdReadEventArgs response)
            {
                BatVoltage = response.CriticalBatteryVoltage;
                _batVoltage = BatVoltage;
                AdcLow = response.RrefLow;
                _adcLow = AdcLow;
                AdcHigh = response.RrefHigh;
                _adcHigh = AdcHigh;
                CoilDamage = response.CriticalDamageThreshold;
                _coilDamage = CoilDamage;
            }
        }

        /// <summary>
        /// Any error code other than NoError becomes an exception with the localized message.
        /// </summary>
        void CriticalThresholdsViewModel_Completed(ResponseEventArgs e)
        {
            if (e.ErrorCode != ErrorCodes.NoError)
            {
                throw new Exception(LanguageManager.String(e.ErrorCode));
            }
        }
        
        /// <summary>
        /// Re-adding the handler first restores a subscription that an earlier device with other
        /// firmware removed. A present firmware string that lacks the version text unsubscribes and
        /// collapses the grid. A missing or empty string counts as the newer firmware, so the panel
        /// stays visible and listening.
        /// </summary>
        private void RemoveReadingCriticalEventThresholdIfOlderFirmware()
        {
            HeatMeterManager.Current.CriticalThresholdsService.ReadParameter -= CriticalThresholdsService_ReadParameter;
            HeatMeterManager.Current.CriticalThresholdsService.ReadParameter += CriticalThresholdsService_ReadParameter;
            var firmwareVersionValue = System.Windows.Application.Current.Properties["FirmwareVersion"];
            var firmwareVersionString = firmwareVersionValue?.ToString();
            if (!string.IsNullOrEmpty(firmwareVersionString) && !firmwareVersionString.Contains(_elf21Version))
            {
                HeatMeterManager.Current.CriticalThresholdsService.ReadParameter -= CriticalThresholdsService_ReadParameter;
                Elf21FirmwareVisibility = Visibility.Collapsed;
                return;
            }

            Elf21FirmwareVisibility = Visibility.Visible;
        }
    }
}
