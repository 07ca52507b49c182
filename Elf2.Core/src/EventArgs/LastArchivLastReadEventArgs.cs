/*
 * Reports a LastArchivType value from a read response; its setter is private, so only this class
 * can change the value after construction.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;

namespace Elf2.Core.EventArgs
{
    public class LastArchivLastReadEventArgs : ResponseEventArgs
    {
        public LastArchivType Type { get; private set; }

        public LastArchivLastReadEventArgs(LastArchivType type, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            Type = type;
        }
    }
}
