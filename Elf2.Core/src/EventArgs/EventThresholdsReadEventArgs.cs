/*
 * Holds event threshold settings read from the device: a one-byte temperature difference threshold
 * and a one-byte duration for the flow-meter-damaged case, a 32-bit byte count threshold and a
 * 16-bit reverse volume threshold, plus the response's error code and exception. The internal
 * constructor sets each value once.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class EventThresholdsReadEventArgs : ResponseEventArgs
    {
        public byte FlowMeterDamagedTemperatureDifferenceThreshold { get; }

        public byte FlowMeterDamagedDuration { get; }

        public uint ByteCountThreshold { get; }

        public ushort ReverseVolumeThreshold { get; }
        
        internal EventThresholdsReadEventArgs(byte flowMeterDamagedTemperatureDifferenceThreshold, byte flowMeterDamagedDuration, uint byteCountThreshold, ushort reverseVolumeThreshold, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            FlowMeterDamagedTemperatureDifferenceThreshold = flowMeterDamagedTemperatureDifferenceThreshold;
            FlowMeterDamagedDuration = flowMeterDamagedDuration;
            ByteCountThreshold = byteCountThreshold;
            ReverseVolumeThreshold = reverseVolumeThreshold;
        }
    }
}
