using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent program firmware version and crc16 read event arguments.
    /// </summary>
    public class ProgramVersionAndCrcReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets firmware version.
        /// </summary>
        public uint FirmwareVersion { get; }

        /// <summary>
        /// Gets calculated crc.
        /// </summary>
        public ushort CalculatedCrc { get; }

        /// <summary>
        /// Gets flash crc.
        /// </summary>
        public ushort FlashCrc { get; }

        internal ProgramVersionAndCrcReadEventArgs(uint firmwareVersion, ushort calculatedCrc, ushort flashCrc, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            FirmwareVersion = firmwareVersion;
            CalculatedCrc = calculatedCrc;
            FlashCrc = flashCrc;
        }
    }
}
