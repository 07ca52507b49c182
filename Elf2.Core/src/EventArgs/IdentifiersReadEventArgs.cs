/*
 * Holds the four 32-bit identifiers read from the device, namely the serial number, factory
 * number, Pid and client number, together with the error code and exception passed to the base
 * response type.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class IdentifiersReadEventArgs : ResponseEventArgs
    {
        public uint SerialNumber { get; }

        public uint FactoryNumber { get; }

        public uint Pid { get; }

        public uint ClientNumber { get; }

        internal IdentifiersReadEventArgs(uint serialNumber, uint factoryNumber, uint pid, uint clientNumber, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            SerialNumber = serialNumber;
            FactoryNumber = factoryNumber;
            Pid = pid;
            ClientNumber = clientNumber;
        }
    }
}
