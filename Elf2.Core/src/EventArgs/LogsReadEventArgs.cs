/*
 * Carries log data read from the device: the log type, a 16-bit log index, a 16-bit total size and
 * the raw bytes, together with the response's error code and exception.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;

namespace Elf2.Core.EventArgs
{
    public class LogsReadEventArgs: ResponseEventArgs
    {
        public LogTypes LogType { get; }

        public ushort LogIndex { get; }

        public ushort TotalSize { get; }

        public byte[] Data { get; }

        internal LogsReadEventArgs(LogTypes logType, ushort logIndex, ushort totalSize, byte[] data, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            LogType = logType;
            LogIndex = logIndex;
            TotalSize = totalSize;
            Data = data;
        }
    }
}
