/*
 * Stores per-user settings through ApplicationSettingsBase. Each property reads and writes the
 * base indexer under its own name. The attribute gives the value used until the user saves another
 * one, and that string is converted to the property's type. Default is one synchronized instance,
 * so all callers share the same values; changes persist only once Save is called on it.
 */
using System.Configuration;
using System.IO.Ports;
using Elf2Serwis.Models;

namespace At.Application.Elf2Serwis.Properties
{
    /// <summary>The plug-in's user settings: language, public files folder and the last connection.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes coming from several threads are
        /// synchronized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string DefaultLanguage { get => (string)this[nameof(DefaultLanguage)]; set => this[nameof(DefaultLanguage)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ApplicationPublicFilesPath { get => (string)this[nameof(ApplicationPublicFilesPath)]; set => this[nameof(ApplicationPublicFilesPath)] = value; }

        /// <summary>
        /// The default string is parsed by name into the TransmissionTypes value SerialPort.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("SerialPort")]
        public TransmissionTypes TransmissionType { get => (TransmissionTypes)this[nameof(TransmissionType)]; set => this[nameof(TransmissionType)] = value; }

        [UserScopedSetting, DefaultSettingValue("COM1")]
        public string SerialPort { get => (string)this[nameof(SerialPort)]; set => this[nameof(SerialPort)] = value; }

        /// <summary>
        /// Numeric defaults are converted to the property's type, here the uint 9600.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("9600")]
        public uint UartSpeed { get => (uint)this[nameof(UartSpeed)]; set => this[nameof(UartSpeed)] = value; }

        [UserScopedSetting, DefaultSettingValue("127.0.0.1")]
        public string IpAddress { get => (string)this[nameof(IpAddress)]; set => this[nameof(IpAddress)] = value; }

        [UserScopedSetting, DefaultSettingValue("4001")]
        public ushort InternetPort { get => (ushort)this[nameof(InternetPort)]; set => this[nameof(InternetPort)] = value; }

        [UserScopedSetting, DefaultSettingValue("1")]
        public byte NetworkNumber { get => (byte)this[nameof(NetworkNumber)]; set => this[nameof(NetworkNumber)] = value; }

        [UserScopedSetting, DefaultSettingValue("1000")]
        public uint ResponseTimeout { get => (uint)this[nameof(ResponseTimeout)]; set => this[nameof(ResponseTimeout)] = value; }

        [UserScopedSetting, DefaultSettingValue("100")]
        public uint SendingInterval { get => (uint)this[nameof(SendingInterval)]; set => this[nameof(SendingInterval)] = value; }

        /// <summary>
        /// Boolean defaults are written as "False" or "True" and converted to bool.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UsbModule { get => (bool)this[nameof(UsbModule)]; set => this[nameof(UsbModule)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DataVerification { get => (bool)this[nameof(DataVerification)]; set => this[nameof(DataVerification)] = value; }

        /// <summary>
        /// Parsed by name into System.IO.Ports.Parity.None.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("None")]
        public Parity Parity { get => (Parity)this[nameof(Parity)]; set => this[nameof(Parity)] = value; }
    }
}
