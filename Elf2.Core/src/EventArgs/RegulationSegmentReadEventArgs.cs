using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent regulation segment read event arguments.
    /// </summary>
    public class RegulationSegmentReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Th array.
        /// </summary>
        public uint[] Th { get; }

        /// <summary>
        /// Tl array.
        /// </summary>
        public uint[] Tl { get; }

        internal RegulationSegmentReadEventArgs(uint[] th, uint[] tl, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            Th = th;
            Tl = tl;
        }
    }
}
