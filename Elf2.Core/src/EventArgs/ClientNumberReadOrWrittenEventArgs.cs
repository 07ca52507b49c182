/*
 * Holds the client number reported by a response together with its error code and exception; the
 * expression-bodied constructor only stores it.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class ClientNumberReadOrWrittenEventArgs : ResponseEventArgs
    {
        public uint ClientNumber { get; }

        internal ClientNumberReadOrWrittenEventArgs(uint clientNumber, ErrorCodes errorCode, Exception exception) : base(errorCode, exception) =>
            ClientNumber = clientNumber;
    }
}
