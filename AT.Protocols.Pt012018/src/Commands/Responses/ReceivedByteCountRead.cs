/*
 * Reply to the received byte count read: the meter's work counters, 4 bytes each, the pulse count 8 bytes.
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Carries 31 counters read from the meter: 30 four-byte values and one eight-byte PulseCount,
    /// packed back to back in 128 bytes with no gaps or padding.
    /// </summary>
    public class ReceivedByteCountRead : ResponseBase
    {
        /// <summary>
        /// Leaves every counter at zero and sets only the command code.
        /// </summary>
        public ReceivedByteCountRead() : base(CommandCodes.ReceivedByteCountRead) { }

        /// <summary>
        /// Hands the received bytes and the command code to ResponseBase; the counters themselves
        /// are set only here in the value constructor or in OnDecode, since their setters are
        /// private.
        /// </summary>
        public ReceivedByteCountRead(byte[] data) : base(data, CommandCodes.ReceivedByteCountRead) { }

        /// <summary>
        /// Builds a reply that carries an error status; for a status other than NoError, OnEncode
        /// leaves the payload to ResponseBase instead of writing the 128-byte block.
        /// </summary>
        public ReceivedByteCountRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.ReceivedByteCountRead) { }

        /// <summary>
        /// Builds a successful reply from known values; the parameters follow the wire order, so
        /// adding a counter means changing this list, both offset tables below and the 128-byte
        /// size together.
        /// </summary>
        public ReceivedByteCountRead(uint workTime, uint workTimeWithError, uint workTimeAbnormal, ulong pulseCount, uint receivedByteCount, uint sentByteCount, uint totalFlowTime, uint totalIdleTime, uint sleepModeTime, uint normalWorkModeTime, uint criticalModeTime, uint shortButtonPressureCount, uint longButtonPressureCount, uint lcdCommonGroupDisplayTime, uint lcdGroup1DisplayTime, uint lcdGroup2DisplayTime, uint lcdGroup3DisplayTime, uint lcdGroup4DisplayTime, uint lcdGroup5DisplayTime, uint lcdGroup0DisplayTime, uint input1PulseCount, uint input2PulseCount, uint input3PulseCount, uint input4PulseCount, uint heatTestCount, uint flowTransducerCalibrationCount, uint flowTransducerCalibrationTime, uint flowTransducerLegalizationCount, uint flowTransducerLegalizationTime, uint flashWriteCount, uint flashReadCount) : base(CommandCodes.ReceivedByteCountRead)
        {
            WorkTime = workTime;
            WorkTimeWithError = workTimeWithError;
            WorkTimeAbnormal = workTimeAbnormal;
            PulseCount = pulseCount;
            ReceivedByteCount = receivedByteCount;
            SentByteCount = sentByteCount;
            TotalFlowTime = totalFlowTime;
            TotalIdleTime = totalIdleTime;
            SleepModeTime = sleepModeTime;
            NormalWorkModeTime = normalWorkModeTime;
            CriticalModeTime = criticalModeTime;
            ShortButtonPressureCount = shortButtonPressureCount;
            LongButtonPressureCount = longButtonPressureCount;
            LcdCommonGroupDisplayTime = lcdCommonGroupDisplayTime;
            LcdGroup1DisplayTime = lcdGroup1DisplayTime;
            LcdGroup2DisplayTime = lcdGroup2DisplayTime;
            LcdGroup3DisplayTime = lcdGroup3DisplayTime;
            LcdGroup4DisplayTime = lcdGroup4DisplayTime;
            LcdGroup5DisplayTime = lcdGroup5DisplayTime;
            LcdGroup0DisplayTime = lcdGroup0DisplayTime;
            Input1PulseCount = input1PulseCount;
            Input2PulseCount = input2PulseCount;
            Input3PulseCount = input3PulseCount;
            Input4PulseCount = input4PulseCount;
            HeatTestCount = heatTestCount;
            FlowTransducerCalibrationCount = flowTransducerCalibrationCount;
            FlowTransducerCalibrationTime = flowTransducerCalibrationTime;
            FlowTransducerLegalizationCount = flowTransducerLegalizationCount;
            FlowTransducerLegalizationTime = flowTransducerLegalizationTime;
            FlashWriteCount = flashWriteCount;
            FlashReadCount = flashReadCount;
            // Runs after every assignment above, so whatever it encodes sees the final counter
            // values rather than zeros.
            EncodeContent();
        }

        /// <summary>
        /// Offsets are fixed: WorkTime occupies bytes 0 to 3, WorkTimeWithError 4 to 7,
        /// WorkTimeAbnormal 8 to 11.
        /// </summary>
        public uint WorkTime { get; private set; }

        public uint WorkTimeWithError { get; private set; }

        public uint WorkTimeAbnormal { get; private set; }

        /// <summary>
        /// The only eight-byte field, bytes 12 to 19, so every counter after it starts 4 bytes
        /// later than a four-byte field here would leave it.
        /// </summary>
        public ulong PulseCount { get; private set; }

        /// <summary>
        /// First field after PulseCount, bytes 20 to 23.
        /// </summary>
        public uint ReceivedByteCount { get; private set; }

        public uint SentByteCount { get; private set; }

        public uint TotalFlowTime { get; private set; }

        public uint TotalIdleTime { get; private set; }

        public uint SleepModeTime { get; private set; }

        public uint NormalWorkModeTime { get; private set; }

        public uint CriticalModeTime { get; private set; }

        public uint ShortButtonPressureCount { get; private set; }

        public uint LongButtonPressureCount { get; private set; }

        public uint LcdCommonGroupDisplayTime { get; private set; }

        public uint LcdGroup1DisplayTime { get; private set; }

        public uint LcdGroup2DisplayTime { get; private set; }

        public uint LcdGroup3DisplayTime { get; private set; }

        public uint LcdGroup4DisplayTime { get; private set; }

        public uint LcdGroup5DisplayTime { get; private set; }

        /// <summary>
        /// Placed after LcdGroup5DisplayTime on the wire, not before LcdGroup1DisplayTime: counting
        /// from ReceivedByteCount at 20 it is the 16th four-byte field, so 20 + 15 × 4 = 80.
        /// </summary>
        public uint LcdGroup0DisplayTime { get; private set; }

        public uint Input1PulseCount { get; private set; }

        public uint Input2PulseCount { get; private set; }

        public uint Input3PulseCount { get; private set; }

        public uint Input4PulseCount { get; private set; }

        public uint HeatTestCount { get; private set; }

        public uint FlowTransducerCalibrationCount { get; private set; }

        public uint FlowTransducerCalibrationTime { get; private set; }

        public uint FlowTransducerLegalizationCount { get; private set; }

        public uint FlowTransducerLegalizationTime { get; private set; }

        public uint FlashWriteCount { get; private set; }

        public uint FlashReadCount { get; private set; }

        /// <summary>
        /// Fills the properties from the payload and returns null; callers read the results from
        /// the properties, not from the return value. If IsErrorReply reports an error for the
        /// expected 128-byte length, it returns before reading, so the counters keep their earlier
        /// values.
        /// </summary>
        protected override object OnDecode(byte[] encodedData)
        {
            if (IsErrorReply(encodedData, 128)) return null;
            // Every read passes the same true flag as the matching GetBytes call in OnEncode, so
            // both directions convert the same way; changing it on one side only would garble
            // every counter on a round trip.
            WorkTime = encodedData.ToUInt32(true, 0);
            WorkTimeWithError = encodedData.ToUInt32(true, 4);
            WorkTimeAbnormal = encodedData.ToUInt32(true, 8);
            // Reads eight bytes at 12, which is why the next read starts at 20 rather than 16.
            PulseCount = encodedData.ToUInt64(true, 12);
            ReceivedByteCount = encodedData.ToUInt32(true, 20);
            SentByteCount = encodedData.ToUInt32(true, 24);
            TotalFlowTime = encodedData.ToUInt32(true, 28);
            TotalIdleTime = encodedData.ToUInt32(true, 32);
            SleepModeTime = encodedData.ToUInt32(true, 36);
            NormalWorkModeTime = encodedData.ToUInt32(true, 40);
            CriticalModeTime = encodedData.ToUInt32(true, 44);
            ShortButtonPressureCount = encodedData.ToUInt32(true, 48);
            LongButtonPressureCount = encodedData.ToUInt32(true, 52);
            LcdCommonGroupDisplayTime = encodedData.ToUInt32(true, 56);
            LcdGroup1DisplayTime = encodedData.ToUInt32(true, 60);
            LcdGroup2DisplayTime = encodedData.ToUInt32(true, 64);
            LcdGroup3DisplayTime = encodedData.ToUInt32(true, 68);
            LcdGroup4DisplayTime = encodedData.ToUInt32(true, 72);
            LcdGroup5DisplayTime = encodedData.ToUInt32(true, 76);
            LcdGroup0DisplayTime = encodedData.ToUInt32(true, 80);
            Input1PulseCount = encodedData.ToUInt32(true, 84);
            Input2PulseCount = encodedData.ToUInt32(true, 88);
            Input3PulseCount = encodedData.ToUInt32(true, 92);
            Input4PulseCount = encodedData.ToUInt32(true, 96);
            HeatTestCount = encodedData.ToUInt32(true, 100);
            FlowTransducerCalibrationCount = encodedData.ToUInt32(true, 104);
            FlowTransducerCalibrationTime = encodedData.ToUInt32(true, 108);
            FlowTransducerLegalizationCount = encodedData.ToUInt32(true, 112);
            FlowTransducerLegalizationTime = encodedData.ToUInt32(true, 116);
            FlashWriteCount = encodedData.ToUInt32(true, 120);
            // The last field, bytes 124 to 127, reaches exactly the end of the 128 bytes that
            // IsErrorReply was given as the expected length.
            FlashReadCount = encodedData.ToUInt32(true, 124);
            return null;
        }

        /// <summary>
        /// For a status other than NoError the base encoding is used; otherwise it writes a fixed
        /// 128-byte block with the same offsets that OnDecode reads.
        /// </summary>
        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            // 128 = 30 × 4 for the four-byte counters + 8 for PulseCount.
            var data = new byte[128];
            WorkTime.GetBytes(true, data, 0);
            WorkTimeWithError.GetBytes(true, data, 4);
            WorkTimeAbnormal.GetBytes(true, data, 8);
            // PulseCount is a ulong, so this writes eight bytes at 12 to 19.
            PulseCount.GetBytes(true, data, 12);
            ReceivedByteCount.GetBytes(true, data, 20);
            SentByteCount.GetBytes(true, data, 24);
            TotalFlowTime.GetBytes(true, data, 28);
            TotalIdleTime.GetBytes(true, data, 32);
            SleepModeTime.GetBytes(true, data, 36);
            NormalWorkModeTime.GetBytes(true, data, 40);
            CriticalModeTime.GetBytes(true, data, 44);
            ShortButtonPressureCount.GetBytes(true, data, 48);
            LongButtonPressureCount.GetBytes(true, data, 52);
            LcdCommonGroupDisplayTime.GetBytes(true, data, 56);
            LcdGroup1DisplayTime.GetBytes(true, data, 60);
            LcdGroup2DisplayTime.GetBytes(true, data, 64);
            LcdGroup3DisplayTime.GetBytes(true, data, 68);
            LcdGroup4DisplayTime.GetBytes(true, data, 72);
            LcdGroup5DisplayTime.GetBytes(true, data, 76);
            LcdGroup0DisplayTime.GetBytes(true, data, 80);
            Input1PulseCount.GetBytes(true, data, 84);
            Input2PulseCount.GetBytes(true, data, 88);
            Input3PulseCount.GetBytes(true, data, 92);
            Input4PulseCount.GetBytes(true, data, 96);
            // Offsets from here on (100 to 124) mirror OnDecode exactly; any offset changed here
            // must change there too.
            HeatTestCount.GetBytes(true, data, 100);
            FlowTransducerCalibrationCount.GetBytes(true, data, 104);
            FlowTransducerCalibrationTime.GetBytes(true, data, 108);
            FlowTransducerLegalizationCount.GetBytes(true, data, 112);
            FlowTransducerLegalizationTime.GetBytes(true, data, 116);
            FlashWriteCount.GetBytes(true, data, 120);
            FlashReadCount.GetBytes(true, data, 124);
            // A new array is allocated on each call.
            return data;
        }
    }
}
