/*
 * Decodes and encodes the diagnostic data reply, a record of flags, counters, float measurements,
 * thresholds and channel statistics. The record has a fixed 71-byte frame with a variable
 * calibration block inserted at byte 31. Byte 30 holds the calibration channel count, and every
 * field after the block moves by four bytes per channel. The values constructor stores the fields
 * and calls EncodeContent. Decoding fills the same properties from received bytes. Both directions
 * use the same offsets, so a change to one offset must be made in OnDecode and OnEncode together.
 */
using ReceiveStatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;

using AT.Utils.Conversions;

using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DiagnosticDataRead : ResponseBase
    {
        public DiagnosticDataRead()
            : base(CommandCodes.DiagnosticDataRead)
        {
        }

        public DiagnosticDataRead(Byte[] data)
            : base(data, CommandCodes.DiagnosticDataRead)
        {
        }

        public DiagnosticDataRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DiagnosticDataRead)
        {
        }

        /// <summary>
        /// Stores every field as given except the calibration array. That array is normalised first
        /// because its length is written into a single byte.
        /// </summary>
        public DiagnosticDataRead(Byte lesenseInitalizationFlag, Byte lesenseRunningFlag, Byte lesenseEnergySavingFlag, DateTime lesenseDateTime,
            Int32 revCounter, Int32 volumeIntegerPart, Single volumeFractionPart, Single rev, Single instantaneousFlow,
            Byte reverseFlowFlag, Byte stopFlag, LesenseCalibrationModes calibrationModeFlag, CalibrationTemperature[] calibrationTemperatures,
            UInt16 channel1CurrentThreshold, UInt16 channel2CurrentThreshold, UInt16 comparerCurrentThreshold, Byte extimeParameter,
            Byte channel1Min, Byte channel1Max, Byte channel1Delta, Single channel1Average, Byte channel2Min, Byte channel2Max, Byte channel2Delta, Single channel2Average,
            Single mcuTemperature, Single supplyTemperature, Single returnTemperature, Single trunkTemperature,
            ImpUsageModes pulseOutputUsageMode,
            LesenseVolumeModes volumeMode, ImpSpecialModeFlags pulseOutputSpecialModeFlag)
            : base(CommandCodes.DiagnosticDataRead)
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
            // A null array becomes empty, so encoding writes a count of zero. Any entries past 255
            // are dropped so the count fits in byte 30.
            if (calibrationTemperatures == null) calibrationTemperatures = new CalibrationTemperature[0];
            else if (calibrationTemperatures.Length > 255) Array.Resize(ref calibrationTemperatures, 255);
            CalibrationTemperatures = calibrationTemperatures;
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
            EncodeContent();
        }

        public Byte LesenseInitalizationFlag { get; private set; }

        public Byte LesenseRunningFlag { get; private set; }

        public Byte LesenseEnergySavingFlag { get; private set; }

        public DateTime LesenseDateTime { get; private set; }

        public Int32 RevCounter { get; private set; }

        public Int32 VolumeIntegerPart { get; private set; }

        public Single VolumeFractionPart { get; private set; }

        public Single Rev { get; private set; }

        public Single InstantaneousFlow { get; private set; }

        public Byte ReverseFlowFlag { get; private set; }

        public Byte StopFlag { get; private set; }

        public LesenseCalibrationModes CalibrationModeFlag { get; private set; }

        /// <summary>
        /// This is null only after an error reply has been decoded. Otherwise it holds between 0
        /// and 255 entries.
        /// </summary>
        public CalibrationTemperature[] CalibrationTemperatures { get; private set; }

        public UInt16 Channel1CurrentThreshold { get; private set; }

        public UInt16 Channel2CurrentThreshold { get; private set; }

        public UInt16 ComparerCurrentThreshold { get; private set; }

        public Byte ExtimeParameter { get; private set; }

        public Byte Channel1Min { get; private set; }

        public Byte Channel1Max { get; private set; }

        public Byte Channel1Delta { get; private set; }

        public Single Channel1Average { get; private set; }

        public Byte Channel2Min { get; private set; }

        public Byte Channel2Max { get; private set; }

        public Byte Channel2Delta { get; private set; }

        public Single Channel2Average { get; private set; }

        public Single McuTemperature { get; private set; }

        public Single SupplyTemperature { get; private set; }

        public Single ReturnTemperature { get; private set; }

        public Single TrunkTemperature { get; private set; }

        public ImpUsageModes PulseOutputUsageMode { get; private set; }

        public LesenseVolumeModes VolumeMode { get; private set; }

        public ImpSpecialModeFlags PulseOutputSpecialModeFlag { get; private set; }

        /// <summary>
        /// Parses the record in place and always returns null. Callers read the results from the
        /// properties.
        /// </summary>
        protected override Object OnDecode(Byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // The minimum-length test runs first, so byte 30 is known to exist before it is used.
            // With three channels, for example, 71 + 3 * 4 = 83 bytes are required.
            if (encodedData.Length < 71 || encodedData.Length < 71 + encodedData[30] * 4)
            {
                base.OnDecode(encodedData);
                // A short reply with a non-Ok status is an error reply, and the calibration array
                // is cleared to mark that no data was decoded. A short reply with an Ok status is
                // malformed.
                if (StatusCode != ReceiveStatusCodes.Ok) CalibrationTemperatures = null;
                else throw new ArgumentOutOfRangeException("encodedData");
            }
            else
            {
                LesenseInitalizationFlag = encodedData[0];
                LesenseRunningFlag = encodedData[1];
                LesenseEnergySavingFlag = encodedData[2];
                // Bytes 3 to 6 hold a Timestamp2000 value. Bytes 7 to 26 follow as five four-byte
                // fields: two Int32 values, then three Singles.
                LesenseDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(encodedData, true, 3));
                RevCounter = BitConverterExtension.ToInt32(encodedData, true, 7);
                VolumeIntegerPart = BitConverterExtension.ToInt32(encodedData, true, 11);
                VolumeFractionPart = BitConverterExtension.ToSingle(encodedData, true, 15);
                Rev = BitConverterExtension.ToSingle(encodedData, true, 19);
                InstantaneousFlow = BitConverterExtension.ToSingle(encodedData, true, 23);
                ReverseFlowFlag = encodedData[27];
                StopFlag = encodedData[28];
                CalibrationModeFlag = (LesenseCalibrationModes)encodedData[29];
                // The count is read as an unsigned byte, so it ranges from 0 to 255 and the block
                // spans up to 1020 bytes.
                Byte chNumber = encodedData[30];
                var temperatures = new CalibrationTemperature[chNumber];
                for (var i = 0; i < chNumber; i++)
                {
                    // The block is stored column by column, not per entry. It holds chNumber
                    // channel-1 thresholds, then chNumber channel-2 thresholds, then point types,
                    // then sample counts. With two channels, entry 1 reads bytes 32, 34, 36 and
                    // 38.
                    temperatures[i] = new CalibrationTemperature(encodedData[31 + i], encodedData[31 + chNumber + i], (PointCalibrationTypes)encodedData[31 + chNumber * 2 + i], encodedData[31 + chNumber * 3 + i]);
                }
                CalibrationTemperatures = temperatures;
                // Each field after the block is a fixed offset plus chNumber * 4. With zero
                // channels these three UInt16 values sit at bytes 31, 33 and 35.
                Channel1CurrentThreshold = BitConverterExtension.ToUInt16(encodedData, true, 31 + chNumber * 4);
                Channel2CurrentThreshold = BitConverterExtension.ToUInt16(encodedData, true, 33 + chNumber * 4);
                ComparerCurrentThreshold = BitConverterExtension.ToUInt16(encodedData, true, 35 + chNumber * 4);
                ExtimeParameter = encodedData[37 + chNumber * 4];
                Channel1Min = encodedData[38 + chNumber * 4];
                Channel1Max = encodedData[39 + chNumber * 4];
                Channel1Delta = encodedData[40 + chNumber * 4];
                // Channel 1 statistics are three single bytes followed by a Single at 41 to 44.
                // Channel 2 repeats the pattern from 45, with its Single at 48 to 51.
                Channel1Average = BitConverterExtension.ToSingle(encodedData, true, 41 + chNumber * 4);
                Channel2Min = encodedData[45 + chNumber * 4];
                Channel2Max = encodedData[46 + chNumber * 4];
                Channel2Delta = encodedData[47 + chNumber * 4];
                Channel2Average = BitConverterExtension.ToSingle(encodedData, true, 48 + chNumber * 4);
                // The four temperatures are consecutive Singles at 52, 56, 60 and 64, each shifted
                // by the block size.
                McuTemperature = BitConverterExtension.ToSingle(encodedData, true, 52 + chNumber * 4);
                SupplyTemperature = BitConverterExtension.ToSingle(encodedData, true, 56 + chNumber * 4);
                ReturnTemperature = BitConverterExtension.ToSingle(encodedData, true, 60 + chNumber * 4);
                TrunkTemperature = BitConverterExtension.ToSingle(encodedData, true, 64 + chNumber * 4);
                // The last three bytes, 68 to 70, are cast straight to their enums with no range
                // check.
                PulseOutputUsageMode = (ImpUsageModes)encodedData[68 + chNumber * 4];
                VolumeMode = (LesenseVolumeModes)encodedData[69 + chNumber * 4];
                PulseOutputSpecialModeFlag = (ImpSpecialModeFlags)encodedData[70 + chNumber * 4];
            }
            return null;
        }

        protected override Byte[] OnEncode(Object value)
        {
            if (StatusCode != ReceiveStatusCodes.Ok) return base.OnEncode(value);
            // A null array counts as zero channels, so an object decoded from an error reply could
            // still be encoded without a null dereference.
            var chNumber = CalibrationTemperatures != null ? CalibrationTemperatures.Length : 0;
            // The buffer is sized exactly to the frame. The last write, at 70 + chNumber * 4,
            // lands on its final byte.
            var encodedData = new Byte[71 + chNumber * 4];
            encodedData[0] = LesenseInitalizationFlag;
            encodedData[1] = LesenseRunningFlag;
            encodedData[2] = LesenseEnergySavingFlag;
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(LesenseDateTime), true, encodedData, 3);
            BitConverterExtension.GetBytes(RevCounter, true, encodedData, 7);
            BitConverterExtension.GetBytes(VolumeIntegerPart, true, encodedData, 11);
            BitConverterExtension.GetBytes(VolumeFractionPart, true, encodedData, 15);
            BitConverterExtension.GetBytes(Rev, true, encodedData, 19);
            BitConverterExtension.GetBytes(InstantaneousFlow, true, encodedData, 23);
            encodedData[27] = ReverseFlowFlag;
            encodedData[28] = StopFlag;
            encodedData[29] = (Byte)CalibrationModeFlag;
            // The constructor's cap and the one-byte count in decoding keep chNumber at 255 or
            // less, so this cast never wraps.
            encodedData[30] = (Byte)chNumber;
            if (CalibrationTemperatures != null)
            {
                // Writes the same column layout that OnDecode reads, so any change must be made in
                // both places.
                for (var i = 0; i < CalibrationTemperatures.Length; i++)
                {
                    var temperature = CalibrationTemperatures[i];
                    encodedData[31 + i] = temperature.Channel1Threshold;
                    encodedData[31 + chNumber + i] = temperature.Channel2Threshold;
                    encodedData[31 + chNumber * 2 + i] = (Byte)temperature.PointCalibrationType;
                    encodedData[31 + chNumber * 3 + i] = temperature.IntervalSamplesCollected;
                }
            }
            BitConverterExtension.GetBytes(Channel1CurrentThreshold, true, encodedData, 31 + chNumber * 4);
            BitConverterExtension.GetBytes(Channel2CurrentThreshold, true, encodedData, 33 + chNumber * 4);
            BitConverterExtension.GetBytes(ComparerCurrentThreshold, true, encodedData, 35 + chNumber * 4);
            encodedData[37 + chNumber * 4] = ExtimeParameter;
            encodedData[38 + chNumber * 4] = Channel1Min;
            encodedData[39 + chNumber * 4] = Channel1Max;
            encodedData[40 + chNumber * 4] = Channel1Delta;
            BitConverterExtension.GetBytes(Channel1Average, true, encodedData, 41 + chNumber * 4);
            encodedData[45 + chNumber * 4] = Channel2Min;
            encodedData[46 + chNumber * 4] = Channel2Max;
            encodedData[47 + chNumber * 4] = Channel2Delta;
            BitConverterExtension.GetBytes(Channel2Average, true, encodedData, 48 + chNumber * 4);
            BitConverterExtension.GetBytes(McuTemperature, true, encodedData, 52 + chNumber * 4);
            BitConverterExtension.GetBytes(SupplyTemperature, true, encodedData, 56 + chNumber * 4);
            BitConverterExtension.GetBytes(ReturnTemperature, true, encodedData, 60 + chNumber * 4);
            BitConverterExtension.GetBytes(TrunkTemperature, true, encodedData, 64 + chNumber * 4);
            encodedData[68 + chNumber * 4] = (Byte)PulseOutputUsageMode;
            encodedData[69 + chNumber * 4] = (Byte)VolumeMode;
            encodedData[70 + chNumber * 4] = (Byte)PulseOutputSpecialModeFlag;
            return encodedData;
        }
    }
}
