/*
 * Reports how many erasable and how many non-erasable log entries the device holds, as two
 * unsigned 32-bit counts, plus the response's error code and exception.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class LogSizeReadEventArgs: ResponseEventArgs
    {
        public uint ErasableLogCount { get; }

        public uint NonErasableLogCount { get; }

        internal LogSizeReadEventArgs(uint erasableLogCount, uint nonErasableLogCount, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            ErasableLogCount = erasableLogCount;
            NonErasableLogCount = nonErasableLogCount;
        }
    }
}
