using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represents modbus parameters read event arguments.
    /// </summary>
    public class ModbusParametersReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets baud rate.
        /// </summary>
        public ModbusBaudRates BaudRate { get; }

        /// <summary>
        /// Gets address.
        /// </summary>
        public byte Address { get; }

        /// <summary>
        /// Gets parity.
        /// </summary>
        public Parities Parity { get; }

        internal ModbusParametersReadEventArgs(ModbusBaudRates baudRate, byte address, Parities parity, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            BaudRate = baudRate;
            Address = address;
            Parity = parity;
        }
    }
}
