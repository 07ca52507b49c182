/*
 * Turns the program version and serial number of the current heat meter into display text each
 * time HeatMeterManager reports a device change. It also stores the formatted firmware string in
 * Application.Current.Properties under FirmwareVersion. The subscription is made in the
 * constructor and removed in Cleanup.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using GalaSoft.MvvmLight;
using System;
using System.Windows;


namespace At.Application.Elf2Serwis.Controls.ToolBars.Components
{
    public class FirmwareSnViewModel : ViewModelBase
    {
        private const string Elf2Version = "Elf2";
        /// <summary>
        /// A leading digit of 4 or more selects the localized 2.1 suffix; lower digits get the Elf2
        /// suffix.
        /// </summary>
        private const int Elf21MinimumVersionNumber = 4;
        /// <summary>
        /// The text is looked up once, at construction, so a later language switch does not change
        /// the suffix.
        /// </summary>
        private readonly string _elf21Version = LanguageManager.Current.GetString("Version_Elf2.1");

        #region Properties

        private string _firmware;
        private string _serialNumber;


        public string Firmware
        {
            get { return _firmware; }
            set
            {
                if (value == _firmware) return;
                _firmware = value;
                RaisePropertyChanged("Firmware");
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                if (value == _serialNumber) return;
                _serialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }
        }

        public FirmwareSnViewModel()
        {
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
        }
        #endregion


        #region Methods

        private void Current_DeviceChange(HeatMeterManager hmManager, Models.HeatMeter device)
        {
            // A null device gives an empty firmware string and a null serial number.
            string program = device?.ProgramVersion ?? String.Empty;

            // Only the first character is parsed. For example, "412" gives 4 and gets the 2.1
            // text, "312" gets " Elf2", and a string whose first character is not a digit is left
            // unchanged.
            if (!string.IsNullOrEmpty(program) && int.TryParse(program[0].ToString(), out var parsed))
            {
                program = parsed >= Elf21MinimumVersionNumber ? program + $" {_elf21Version}" : program + $" {Elf2Version}";
            }

            StoreFirmwareVersionInApplication(program);

            Firmware = program;
            // The serial number is zero-padded to eight characters, so 1234 becomes 00001234;
            // longer values are kept whole.
            SerialNumber = device?.SerialNumber.ToString()?.PadLeft(8, '0');
        }

        private static void StoreFirmwareVersionInApplication(string firmwareVersion)
        {
            System.Windows.Application.Current.Properties["FirmwareVersion"] = firmwareVersion;
        }

        public override void Cleanup()
        {
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }
        #endregion
    }
}
