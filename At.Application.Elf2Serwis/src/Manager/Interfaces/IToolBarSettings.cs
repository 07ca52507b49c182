/*
 * Adds to ISettings the network fields (IP address, port, network number) and the serial fields
 * (port name, UART speed), each group with change events typed by CommunicationManager delegates.
 */
using At.Application.Elf2Serwis.Properties;

namespace At.Application.Elf2Serwis.Manager.Interfaces
{
    public interface IToolBarSettings : ISettings
    {
        string IpAddress { get; set; }

        /// <summary>
        /// A ushort covers the full 0 to 65535 port range.
        /// </summary>
        ushort InternetPort { get; set; }

        byte NetworkNumber { get; set; }

        event CommunicationManager.TransmisionTypeEventHandler TransmisionTypeChanged;

        event CommunicationManager.NetworkNumberEventHandler NetworkNumberChanged;

        string SerialPort { get; set; }

        uint UartSpeed { get; set; }

        event CommunicationManager.SerialPortEventHandler SerialPortChanged;
    }
}
