using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent min threshold temperature read event arguments.
    /// </summary>
    public class MinThresholdTemperatureReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets heat threshold.
        /// </summary>
        public ushort HeatThreshold { get; }

        internal MinThresholdTemperatureReadEventArgs(ushort heatThreshold, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            HeatThreshold = heatThreshold;
        }
    }
}
