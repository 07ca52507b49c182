/*
 * Holds the Mbus settings read from the device, with the baud rate and parity as enum values and a
 * one-byte address, plus the response's error code and exception.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;

namespace Elf2.Core.EventArgs
{
    public class MbusParametersReadEventArgs: ResponseEventArgs
    {
        public MbusBaudRates BaudRate { get; }

        public byte Address { get; }

        public Parities Parity { get; }

        internal MbusParametersReadEventArgs(MbusBaudRates baudRate, byte address, Parities parity, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            BaudRate = baudRate;
            Address = address;
            Parity = parity;
        }
    }
}
