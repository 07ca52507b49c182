/*
 * Holds the battery settings read from the device: a one-byte battery type code, the voltage
 * threshold treated as low and a work time limit, together with the base response's error code and
 * exception.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class BatteryTypeReadEventArgs : ResponseEventArgs
    {
        public byte BatteryType { get; }

        public ushort LowBatteryVoltageThreshold { get; }
        
        public ushort WorkTimeLimit { get; }

        internal BatteryTypeReadEventArgs(byte batteryType, ushort lowBatteryVoltageThreshold, ushort workTimeLimit, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            BatteryType = batteryType;
            LowBatteryVoltageThreshold = lowBatteryVoltageThreshold;
            WorkTimeLimit = workTimeLimit;
        }
    }
}
