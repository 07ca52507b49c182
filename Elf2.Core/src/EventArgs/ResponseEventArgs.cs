using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent common read response event arguments.
    /// </summary>
    public class ResponseEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets error code.
        /// </summary>
        public ErrorCodes ErrorCode { get; }

        /// <summary>
        /// Gets exception.
        /// </summary>
        public Exception Exception { get; }

        public ResponseEventArgs(ErrorCodes errorCode, Exception exception)
        {
            ErrorCode = errorCode;
            Exception = exception;
        }
    }
}
