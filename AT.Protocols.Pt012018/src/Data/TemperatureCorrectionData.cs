/*
 * Holds two 101-byte correction tables for flow ranges and three switch points, which are kept as
 * given.
 */
using System;

namespace AT.Protocols.Pt012018.Data
{
    public class TemperatureCorrectionData
    {
        public byte[] ZeroToFlowLCorrection { get; }

        public byte[] FlowHToFlowMaxCorrection { get; }

        public ushort FlowLSwitchPoint { get; }

        public ushort FlowMSwitchPoint { get; }

        public ushort FlowHSwitchPoint { get; }

        public TemperatureCorrectionData(
            byte[] zeroToFlowLCorrection,
            byte[] flowHToFlowMaxCorrection,
            ushort flowLSwitchPoint,
            ushort flowMSwitchPoint,
            ushort flowHSwitchPoint)
        {
            // Array.Resize gives a shorter table trailing zeros, cuts a longer one, and turns null
            // into 101 zero bytes, so each table always ends with exactly 101 entries.
            Array.Resize(ref zeroToFlowLCorrection, 101);
            ZeroToFlowLCorrection = zeroToFlowLCorrection;

            Array.Resize(ref flowHToFlowMaxCorrection, 101);
            FlowHToFlowMaxCorrection = flowHToFlowMaxCorrection;

            FlowLSwitchPoint = flowLSwitchPoint;

            FlowMSwitchPoint = flowMSwitchPoint;

            FlowHSwitchPoint = flowHSwitchPoint;
        }
    }
}
