using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent program crc16 read event arguments.
    /// </summary>
    public class ProgramCrcReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets crc.
        /// </summary>
        public ushort Crc { get; }

        internal ProgramCrcReadEventArgs(ushort crc, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            Crc = crc;
        }
    }
}
