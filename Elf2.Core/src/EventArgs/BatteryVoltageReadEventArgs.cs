/*
 * Wraps a single battery voltage reading, kept as a signed int, together with the response's error
 * code and exception.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class BatteryVoltageReadEventArgs: ResponseEventArgs
    {
        public int BatteryVoltage { get; }

        internal BatteryVoltageReadEventArgs(int batteryVoltage, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            BatteryVoltage = batteryVoltage;
        }
    }
}
