using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent program version read event arguments.
    /// </summary>
    public class ProgramVersionReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Program version.
        /// </summary>
        public string ProgramVersion { get; }

        internal ProgramVersionReadEventArgs(string programVersion, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            ProgramVersion = programVersion;
        }
    }
}
