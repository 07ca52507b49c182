using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent pulse inputs configuration read event arguments.
    /// </summary>
    public class PulseInputConfigurationReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets pulse input 1 config.
        /// </summary>
        public PulseInputConfiguration PulseInput1 { get; }

        /// <summary>
        /// Gets pulse input 2 config.
        /// </summary>
        public PulseInputConfiguration PulseInput2 { get; }

        /// <summary>
        /// Gets pulse input 3 config.
        /// </summary>
        public PulseInputConfiguration PulseInput3 { get; }

        /// <summary>
        /// Gets pulse input 4 config.
        /// </summary>
        public PulseInputConfiguration PulseInput4 { get; }

        internal PulseInputConfigurationReadEventArgs(PulseInputConfiguration pulseInput1, PulseInputConfiguration pulseInput2, PulseInputConfiguration pulseInput3, PulseInputConfiguration pulseInput4, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            PulseInput1 = pulseInput1;
            PulseInput2 = pulseInput2;
            PulseInput3 = pulseInput3;
            PulseInput4 = pulseInput4;
        }
    }
}
