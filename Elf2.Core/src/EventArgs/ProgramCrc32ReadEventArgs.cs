using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent program crc32 read event arguments.
    /// </summary>
    public class ProgramCrc32ReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets crc.
        /// </summary>
        public uint Crc { get; }

        internal ProgramCrc32ReadEventArgs(uint crc, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            Crc = crc;
        }
    }
}
