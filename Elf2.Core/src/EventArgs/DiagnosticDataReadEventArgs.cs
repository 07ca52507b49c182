/*
 * Bundles one diagnostic snapshot read from the device into a single object that cannot change
 * after construction. It holds the three Lesense flags and the Lesense clock, the revolution and
 * volume counters, flow readings, the calibration mode with its temperature entries, current
 * thresholds, min, max, delta and average statistics for two channels, four temperatures and the
 * pulse output modes. The internal constructor takes every value by position, copies each one into
 * a get-only property and passes the error code and exception to the base response type. Many
 * parameters share a type, such as byte or float, so swapping two of them still compiles; callers
 * must keep the exact parameter order.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;

namespace Elf2.Core.EventArgs
{
    public class DiagnosticDataReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Flags are raw bytes, not bools, so any value from 0 to 255 may arrive, and reading them
        /// is left to the caller.
        /// </summary>
        public byte LesenseInitalizationFlag { get; }

        public byte LesenseRunningFlag { get; }

        public byte LesenseEnergySavingFlag { get; }

        public DateTime LesenseDateTime { get; }

        public int RevCounter { get; }

        /// <summary>
        /// Volume is kept as two parts, an int whole part and a float fraction part; this class
        /// never adds them together.
        /// </summary>
        public int VolumeIntegerPart { get; }

        public float VolumeFractionPart { get; }

        public float Rev { get; }

        public float InstantaneousFlow { get; }

        public byte ReverseFlowFlag { get; }

        public byte StopFlag { get; }

        public LesenseCalibrationModes CalibrationModeFlag { get; }

        /// <summary>
        /// Filled from the constructor's calibrationTemperatures argument; the array reference is
        /// stored as given, so later changes made to that array through another reference show
        /// through this property.
        /// </summary>
        public CalibrationTemperature[] ThresholdsAndDeltas { get; }

        public ushort Channel1CurrentThreshold { get; }

        public ushort Channel2CurrentThreshold { get; }

        public ushort ComparerCurrentThreshold { get;  }

        public byte ExtimeParameter { get; }

        /// <summary>
        /// Each channel reports its min, max and delta as bytes, but its average as a float.
        /// </summary>
        public byte Channel1Min { get; }

        public byte Channel1Max { get; }

        public byte Channel1Delta { get; }

        public float Channel1Average { get; }

        public byte Channel2Min { get; }

        public byte Channel2Max { get; }

        public byte Channel2Delta { get; }

        public float Channel2Average { get; }

        public float McuTemperature { get; }

        public float SupplyTemperature { get; }

        public float ReturnTemperature { get; }

        public float TrunkTemperature { get; }

        /// <summary>
        /// The last three values are enum-typed, and the constructor stores whatever numeric value
        /// it receives, including values that no enum member names.
        /// </summary>
        public ImpUsageModes PulseOutputUsageMode { get; }

        public LesenseVolumeModes VolumeMode { get; }

        public ImpSpecialModeFlags PulseOutputSpecialModeFlag { get; }

        internal DiagnosticDataReadEventArgs(
            byte lesenseInitalizationFlag, byte lesenseRunningFlag, byte lesenseEnergySavingFlag,
            DateTime lesenseDateTime, int revCounter,
            int volumeIntegerPart, float volumeFractionPart, float rev,
            float instantaneousFlow, byte reverseFlowFlag, byte stopFlag,
            LesenseCalibrationModes calibrationModeFlag, CalibrationTemperature[] calibrationTemperatures,
            ushort channel1CurrentThreshold, ushort channel2CurrentThreshold, ushort comparerCurrentThreshold,
            byte extimeParameter,
            byte channel1Min, byte channel1Max, byte channel1Delta, float channel1Average,
            byte channel2Min, byte channel2Max, byte channel2Delta, float channel2Average,
            float mcuTemperature,
            float supplyTemperature, float returnTemperature, float trunkTemperature,
            ImpUsageModes pulseOutputUsageMode, LesenseVolumeModes volumeMode, ImpSpecialModeFlags pulseOutputSpecialModeFlag,
            ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            LesenseInitalizationFlag = lesenseInitalizationFlag;
            LesenseRunningFlag = lesenseRunningFlag;
            LesenseEnergySavingFlag = lesenseEnergySavingFlag;
            LesenseDateTime = lesenseDateTime;
            RevCounter = revCounter;
            VolumeIntegerPart = volumeIntegerPart;
            VolumeFractionPart = volumeFractionPart;
            Rev = rev;
            InstantaneousFlow = instantaneousFlow;
            ReverseFlowFlag = reverseFlowFlag;
            StopFlag = stopFlag;
            CalibrationModeFlag = calibrationModeFlag;
            ThresholdsAndDeltas = calibrationTemperatures;
            Channel1CurrentThreshold = channel1CurrentThreshold;
            Channel2CurrentThreshold = channel2CurrentThreshold;
            ComparerCurrentThreshold = comparerCurrentThreshold;
            ExtimeParameter = extimeParameter;
            Channel1Min = channel1Min;
            Channel1Max = channel1Max;
            Channel1Delta = channel1Delta;
            Channel1Average = channel1Average;
            Channel2Min = channel2Min;
            Channel2Max = channel2Max;
            Channel2Delta = channel2Delta;
            Channel2Average = channel2Average;
            McuTemperature = mcuTemperature;
            SupplyTemperature = supplyTemperature;
            ReturnTemperature = returnTemperature;
            TrunkTemperature = trunkTemperature;
            PulseOutputUsageMode = pulseOutputUsageMode;
            VolumeMode = volumeMode;
            PulseOutputSpecialModeFlag = pulseOutputSpecialModeFlag;
        }
    }
}
