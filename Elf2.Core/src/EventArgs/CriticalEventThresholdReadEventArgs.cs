/*
 * Holds the critical-event limits read from the device: a battery voltage limit, the RrefLow and
 * RrefHigh pair as 16-bit values and a one-byte damage threshold, plus the response's error code
 * and exception. The internal constructor sets each value once.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class CriticalEventThresholdReadEventArgs : ResponseEventArgs
    {
        public ushort CriticalBatteryVoltage { get; }

        public ushort RrefLow { get; }

        public ushort RrefHigh { get; }

        public byte CriticalDamageThreshold { get; }

        internal CriticalEventThresholdReadEventArgs(
            ushort criticalBatteryVoltage, ushort rrefLow, ushort rrefHigh, byte criticalDamageThreshold,
            ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            CriticalBatteryVoltage = criticalBatteryVoltage;
            RrefLow = rrefLow;
            RrefHigh = rrefHigh;
            CriticalDamageThreshold = criticalDamageThreshold;
        }
    }
}
