/*
 * Holds eight threshold values read back in one response, alongside the error code and exception
 * that the base response arguments carry.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class AllThresholdEventReadEventArgs: ResponseEventArgs
    {
        public byte FlowMeterDamagedTemperatureDifferenceThreshold { get; }
        public byte FlowMeterDamagedDetectionTime { get; }
        /// <summary>
        /// This is the only 32-bit value; the two byte-sized and five 16-bit thresholds keep the
        /// widths the constructor receives.
        /// </summary>
        public uint ByteCountThreshold { get; }
        public ushort ReverseVolumeThreshold { get; }
        public ushort Qr { get; }
        public ushort Qmin { get; }
        public ushort Qs { get; }
        public ushort Qp { get; }

        /// <summary>
        /// Each property is assigned once here and has no setter, so the values stay fixed after
        /// creation; parameter qMin feeds property Qmin.
        /// </summary>
        public AllThresholdEventReadEventArgs(byte flowMeterDamagedTemperatureDifferenceThreshold,
            byte flowMeterDamagedDetectionTime, uint byteCountThreshold, ushort reverseVolumeThreshold,
            ushort qr, ushort qMin, ushort qs, ushort qp, ErrorCodes errorCode, Exception exception)
            :base(errorCode, exception)
        {
            FlowMeterDamagedTemperatureDifferenceThreshold = flowMeterDamagedTemperatureDifferenceThreshold;
            FlowMeterDamagedDetectionTime = flowMeterDamagedDetectionTime;
            ByteCountThreshold = byteCountThreshold;
            ReverseVolumeThreshold = reverseVolumeThreshold;
            Qr = qr;
            Qmin = qMin;
            Qs = qs;
            Qp = qp;
        }
    }
}
