/*
 * Carries the self-test report in a payload encoded to 46 bytes: status error flags, circuit and
 * Lesense result arrays, ADC and flash test bits, and processor, reference, battery, module,
 * version, identity and work-time values. The value constructor stores all sixteen values and
 * encodes them. OnDecode unpacks the bit fields into AutotestStatusConfiguration, AdcTestResult
 * and FlashTestResult objects and reads the counted arrays and the fixed fields. OnEncode packs
 * them back at the same offsets when StatusCode is OK and defers to the base otherwise.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class AutotestResultRead:ResponseBase {
        /// <summary>
        /// Error flags decoded from the bits of byte 0.
        /// </summary>
        public AutotestStatusConfiguration Status { get; private set; }

        public CircuitTestResult[] CircuitTestResult { get; private set; }

        public AdcTestResult AdcTestResults { get; private set; }

        public FlashTestResult FlashTestResult { get; private set; }

        /// <summary>
        /// Its length comes from byte 8, and each element holds two two-byte averages.
        /// </summary>
        public LesenseTestRestult[] LesenseTestRestult { get; private set; }

        public byte ProcessorTemp { get; private set; }

        public uint Ref1Value { get; private set; }

        public uint Ref2Value { get; private set; }

        public ushort MeasuredBattery { get; private set; }

        public ushort MeasuredModuleId { get; private set; }

        /// <summary>
        /// Nullable: when null, OnEncode leaves bytes 25 to 27 at zero, while decoding always sets
        /// a value.
        /// </summary>
        public uint? FlashVersion { get; private set; }

        public ushort FwTestVersion { get; private set; }

        public uint ProcessorVersion { get; private set; }

        public uint UniqueProcessorNumberL { get; private set; }

        public uint UniqueProcessorNumberH { get; private set; }

        public uint WorkTime { get; private set; }

        public AutotestResultRead()
            : base(CommandCodes.AutotestResultRead) {
        }

        public AutotestResultRead(byte[] encodedData)
            : base(encodedData, CommandCodes.AutotestResultRead) {
        }

        public AutotestResultRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.AutotestResultRead) {
        }

        /// <summary>
        /// Either array may be null; OnEncode then leaves its count byte at zero.
        /// </summary>
        public AutotestResultRead(
            AutotestStatusConfiguration status, 
            CircuitTestResult[] circuitTestResult, 
            AdcTestResult adcTestResults, 
            FlashTestResult flashTestResult, 
            LesenseTestRestult[] lesenseTestRestult, 
            byte processorTemp, 
            uint ref1Value, 
            uint ref2Value, 
            ushort measuredBattery, 
            ushort measuredModuleId, 
            uint? flashVersion, 
            ushort fwTestVersion, 
            uint processorVersion, 
            uint uniqueProcessorNumberL, 
            uint uniqueProcessorNumberH, 
            uint workTime)
            : base(CommandCodes.AutotestResultRead) {

            Status = status;
            CircuitTestResult = circuitTestResult;
            AdcTestResults = adcTestResults;
            FlashTestResult = flashTestResult;
            LesenseTestRestult = lesenseTestRestult;
            ProcessorTemp = processorTemp;
            Ref1Value = ref1Value;
            Ref2Value = ref2Value;
            MeasuredBattery = measuredBattery;
            MeasuredModuleId = measuredModuleId;
            FlashVersion = flashVersion;
            FwTestVersion = fwTestVersion;
            ProcessorVersion = processorVersion;
            UniqueProcessorNumberL = uniqueProcessorNumberL;
            UniqueProcessorNumberH = uniqueProcessorNumberH;
            WorkTime = workTime;

            // Called once every property is set, so the encoding sees the constructor's values.
            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData) {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Payloads under two bytes go to the base decoder: a non-OK StatusCode marks an error
            // reply and returns null with nothing read, while an OK one throws.
            if (encodedData.Length < 2) {
                base.OnDecode(encodedData);
                if (StatusCode != ErrorCodes.OK) return null;
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Byte 0 holds the status flags: bits 0 to 3 give the first four, and 2 << 3 = 0x10
            // tests bit 4, matching the 1 << 4 that OnEncode writes for TestError_Lesense.
            Status = new AutotestStatusConfiguration(
                (encodedData[0] & (1 << 0x00)) > 0,
                (encodedData[0] & (1 << 0x01)) > 0,
                (encodedData[0] & (1 << 0x02)) > 0,
                (encodedData[0] & (1 << 0x03)) > 0,
                (encodedData[0] & (2 << 0x03)) > 0,
                (encodedData[0] & (1 << 0x05)) > 0,
                (encodedData[0] & (1 << 0x06)) > 0,
                (encodedData[0] & (1 << 0x07)) > 0);
            var circuitTestResult = new CircuitTestResult[(int) encodedData[3]];
            for (var i = 0; i < circuitTestResult.Length; i++) {
                var ctr = new CircuitTestResult(encodedData[3],encodedData[4], encodedData[5]);
                circuitTestResult[i] = ctr;
            }
            CircuitTestResult = circuitTestResult;

            // Bits 0 to 3 of byte 6 become the constructor's four flags in order; OnEncode packs
            // Ref1L, Ref1H, Ref2L and Ref2H into the same bits, so 0x05 means Ref1L and Ref2L.
            AdcTestResults = new AdcTestResult(
                (encodedData[6] & (1 << 0x00)) > 0,
                (encodedData[6] & (1 << 0x01)) > 0,
                (encodedData[6] & (1 << 0x02)) > 0,
                (encodedData[6] & (1 << 0x03)) > 0);
            
            // Only bit 0 of byte 7 is used; the other seven bits are ignored.
            FlashTestResult = new FlashTestResult((encodedData[7] & (1 << 0x00)) > 0);

            var lesenseTestRestult = new LesenseTestRestult[(int) encodedData[8]];
            for (var i = 0; i < lesenseTestRestult.Length; i++) {
                var ltr = new LesenseTestRestult(
                    BitConverterExtension.ToUInt16(encodedData, true, 9 + i*9),
                    BitConverterExtension.ToUInt16(encodedData, true, 11 + i*9));
                lesenseTestRestult[i] = ltr;
            }
            LesenseTestRestult = lesenseTestRestult;

            ProcessorTemp = encodedData[12];
            // Fixed fields follow: four-byte reference values at 13 and 17, then the two-byte
            // battery and module id at 21 and 23.
            Ref1Value = BitConverterExtension.ToUInt32(encodedData, true, 13, 4);
            Ref2Value = BitConverterExtension.ToUInt32(encodedData, true, 17, 4);
            MeasuredBattery = BitConverterExtension.ToUInt16(encodedData, true, 21);
            MeasuredModuleId = BitConverterExtension.ToUInt16(encodedData, true, 23);
            // Only the three bytes 25 to 27 are read for FlashVersion, so it never exceeds
            // 0xFFFFFF.
            FlashVersion = BitConverterExtension.ToUInt32(encodedData, true, 25, 3);
            FwTestVersion = BitConverterExtension.ToUInt16(encodedData, true, 28);
            // Processor version, the two halves of the unique processor number and the work time
            // are four bytes each at 30, 34, 38 and 42, ending the 46-byte layout.
            ProcessorVersion = BitConverterExtension.ToUInt32(encodedData, true, 30, 4);
            UniqueProcessorNumberL = BitConverterExtension.ToUInt32(encodedData, true, 34, 4);
            UniqueProcessorNumberH = BitConverterExtension.ToUInt32(encodedData, true, 38, 4);
            WorkTime = BitConverterExtension.ToUInt32(encodedData, true, 42, 4);
            return base.OnDecode(encodedData);
        }

        protected override byte[] OnEncode(object value) {
            // Error replies encode through the base instead of the 46-byte layout.
            if (StatusCode != ErrorCodes.OK) return base.OnEncode(value);

            // Bytes 1 and 2 are never written and stay zero; OnDecode never reads them either.
            var buffer = new byte[46];
            // Each flag sets one bit: Lcd 0, Adc 1, Pins 2, Battery 3, Lesense 4, Flash 5, Vbat 6, Module 7;
            // so Lcd plus Battery alone gives 0x09.
            buffer[0] = (byte)((Status.TestError_Lcd ? (1 << 0x00) : 0)
                | (Status.TestError_Adc ? (1 << 0x01) : 0)
                | (Status.TestError_Pins ? (1 << 0x02) : 0)
                | (Status.TestError_Battery ? (1 << 0x03) : 0)
                | (Status.TestError_Lesense ? (1 << 0x04) : 0)
                | (Status.TestError_Flash ? (1 << 0x05) : 0)
                | (Status.TestError_Vbat ? (1 << 0x06) : 0)
                | (Status.TestError_Module ? (1 << 0x07) : 0));
            if (CircuitTestResult != null) {
                // Byte 3 keeps the count, which OnDecode also reads as each result's LineTestA.
                buffer[3] = (byte)CircuitTestResult.Length;
                for (var i = 0; i < CircuitTestResult.Length; i++)
                {
                    var ctr = CircuitTestResult[i];
                    buffer[4] = ctr.LineTestB;
                    buffer[5] = ctr.LineTestC;
                }
            }
            // Byte 6 packs the four ADC flags into bits 0 to 3, the same bits OnDecode tests.
            buffer[6] =  (byte)((AdcTestResults.TestAdcError_Ref1L ? (1 << 0x00) : 0)
                | (AdcTestResults.TestAdcError_Ref1H ? (1 << 0x01) : 0)
                | (AdcTestResults.TestAdcError_Ref2L ? (1 << 0x02) : 0)
                | (AdcTestResults.TestAdcError_Ref2H ? (1 << 0x03) : 0));
            // Byte 7 is 1 when FlashTestsResult is true and 0 otherwise.
            buffer[7] = (byte)(FlashTestResult.FlashTestsResult ? (1 << 0x00) :0);
            if (LesenseTestRestult != null)
            {
                // The element count goes in byte 8, which OnDecode uses to size its array.
                buffer[8] = (byte)LesenseTestRestult.Length;
                int i;
                for (i = 0; i < LesenseTestRestult.Length; i++)
                {
                    var lesenseTestRestult = LesenseTestRestult[i];
                    BitConverterExtension.GetBytes(lesenseTestRestult.Channel4Average, true, buffer, 9 + i * 9);
                    BitConverterExtension.GetBytes(lesenseTestRestult.Channel5Average, true, buffer, 11 + i * 9);
                }
            }
            buffer[12] = ProcessorTemp;
            BitConverterExtension.GetBytes(Ref1Value, true, 4, buffer, 13);
            BitConverterExtension.GetBytes(Ref2Value, true, 4, buffer, 17);
            BitConverterExtension.GetBytes(MeasuredBattery, true, buffer, 21);
            BitConverterExtension.GetBytes(MeasuredModuleId, true, buffer, 23);
            // With no FlashVersion the three bytes from offset 25 stay zero.
            if (FlashVersion.HasValue) {
                BitConverterExtension.GetBytes(FlashVersion.Value, true, 3, buffer, 25);
            }
            BitConverterExtension.GetBytes(FwTestVersion, true, buffer, 28);
            BitConverterExtension.GetBytes(ProcessorVersion, true, buffer, 30);
            BitConverterExtension.GetBytes(UniqueProcessorNumberL, true, buffer, 34);
            BitConverterExtension.GetBytes(UniqueProcessorNumberH, true, buffer, 38);
            BitConverterExtension.GetBytes(WorkTime, true, buffer, 42);
            return buffer;
        }

    }
}
