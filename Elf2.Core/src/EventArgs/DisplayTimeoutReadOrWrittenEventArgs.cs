/*
 * Holds a one-byte display timeout from a read or write response, along with the response's error
 * code and exception.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class DisplayTimeoutReadOrWrittenEventArgs : ResponseEventArgs
    {
        public byte Timeout { get; }

        internal DisplayTimeoutReadOrWrittenEventArgs(byte timeout, ErrorCodes errorCode, Exception exception) : base(errorCode, exception) =>
            Timeout = timeout;
    }
}
