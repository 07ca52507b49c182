using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent program firmware version and crc32 read event arguments.
    /// </summary>
    public class ProgramVersionAndCrc32ReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets firmware version.
        /// </summary>
        public uint FirmwareVersion { get; }

        /// <summary>
        /// Gets calculated crc.
        /// </summary>
        public uint CalculatedCrc { get; }

        /// <summary>
        /// Gets flash crc.
        /// </summary>
        public uint FlashCrc { get; }

        internal ProgramVersionAndCrc32ReadEventArgs(uint firmwareVersion, uint calculatedCrc, uint flashCrc, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            FirmwareVersion = firmwareVersion;
            CalculatedCrc = calculatedCrc;
            FlashCrc = flashCrc;
        }
    }
}
