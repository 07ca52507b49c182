using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent normalized coefficients read event arguments.
    /// </summary>
    public class NormalizedCoefficientsReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Temperature th normalized coefficient
        /// </summary>
        public uint Th { get; }

        /// <summary>
        /// Temperature tl normalized coefficient
        /// </summary>
        public uint Tl { get; }

        internal NormalizedCoefficientsReadEventArgs(uint th, uint tl, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            Th = th;
            Tl = tl;
        }
    }
}
