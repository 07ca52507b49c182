/*
 * Describes one logged frame or raw byte buffer and stamps it with the local time at creation.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands.Responses;

namespace Elf2.Core.EventArgs
{
    public class LogEventArgs : System.EventArgs
    {
        public ErrorCodes? StatusCode { get; }

        private readonly byte[] _rawData;

        /// <summary>
        /// Prefers the buffer given to the byte-array constructor and falls back to the frame's
        /// bytes; the result is null when neither is present.
        /// </summary>
        public byte[] RawData => _rawData ?? Frame?.RawBytes;

        public byte[] ValueRawData => Frame?.Value?.RawBytes;

        public Exception Exception { get; }

        public DateTime Time { get; }

        internal Frame Frame { get; }

        internal LogEventArgs(Frame frame, Exception exception)
        {
            Time = DateTime.Now;
            Frame = frame;
            Exception = exception;

            // StatusCode stays null unless the frame's value is a ResponseBase.
            if(frame?.Value is ResponseBase)
                StatusCode = ((ResponseBase) frame.Value).StatusCode;
        }

        /// <summary>
        /// Frame, Exception and StatusCode stay null on this path, so ValueRawData is null as well.
        /// </summary>
        internal LogEventArgs(byte[] rawData)
        {
            Time = DateTime.Now;
            _rawData = rawData;
        }
    }
}
