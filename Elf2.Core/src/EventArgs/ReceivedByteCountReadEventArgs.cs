using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent received byte count read event arguments.
    /// </summary>
    public class ReceivedByteCountReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets work time.
        /// </summary>
        public uint WorkTime { get; }

        /// <summary>
        /// Gets work time with error.
        /// </summary>
        public uint WorkTimeWithError { get; }

        /// <summary>
        /// Gets work time abnormal.
        /// </summary>
        public uint WorkTimeAbnormal { get; }

        /// <summary>
        /// Gets pulse count.
        /// </summary>
        public ulong PulseCount { get; }

        /// <summary>
        /// Gets received byte count.
        /// </summary>
        public uint ReceivedByteCount { get; }

        /// <summary>
        /// Gets sent bytes count.
        /// </summary>
        public uint SentByteCount { get; }

        /// <summary>
        /// Gets total flow time.
        /// </summary>
        public uint TotalFlowTime { get; }

        /// <summary>
        /// Gets total idle time.
        /// </summary>
        public uint TotalIdleTime { get; }

        /// <summary>
        /// Gets time in sleep mode.
        /// </summary>
        public uint SleepModeTime { get; }

        /// <summary>
        /// Gets normal working mode time.
        /// </summary>
        public uint NormalWorkModeTime { get; }

        /// <summary>
        /// Gets critical mode time.
        /// </summary>
        public uint CriticalModeTime { get; }

        /// <summary>
        /// Gets short button presure count.
        /// </summary>
        public uint ShortButtonPressureCount { get; }

        /// <summary>
        /// Gets long button presure count.
        /// </summary>
        public uint LongButtonPressureCount { get; }

        /// <summary>
        /// Gets LCD common group display time.
        /// </summary>
        public uint LcdCommonGroupDisplayTime { get; }

        /// <summary>
        /// Gets LCD group 1 display time.
        /// </summary>
        public uint LcdGroup1DisplayTime { get; }

        /// <summary>
        /// Gets LCD group 2 display time.
        /// </summary>
        public uint LcdGroup2DisplayTime { get; }

        /// <summary>
        /// Gets LCD group 3 display time.
        /// </summary>
        public uint LcdGroup3DisplayTime { get; }

        /// <summary>
        /// Gets LCD group 4 display time.
        /// </summary>
        public uint LcdGroup4DisplayTime { get; }

        /// <summary>
        /// Gets LCD group 5 display time.
        /// </summary>
        public uint LcdGroup5DisplayTime { get; }

        /// <summary>
        /// Gets LCD group 0 display time.
        /// </summary>
        public uint LcdGroup0DisplayTime { get; }

        /// <summary>
        /// Gets input 1 pulse count.
        /// </summary>
        public uint Input1PulseCount { get; }

        /// <summary>
        /// Gets input 2 pulse count.
        /// </summary>
        public uint Input2PulseCount { get; }

        /// <summary>
        /// Gets input 3 pulse count.
        /// </summary>
        public uint Input3PulseCount { get; }

        /// <summary>
        /// Gets input 4 pulse count.
        /// </summary>
        public uint Input4PulseCount { get; }

        /// <summary>
        /// Gets heat test count.
        /// </summary>
        public uint HeatTestCount { get; }

        /// <summary>
        /// Gets flow transducer calibration count.
        /// </summary>
        public uint FlowTransducerCalibrationCount { get; }

        /// <summary>
        /// Gets flow transducer calibration time.
        /// </summary>
        public uint FlowTransducerCalibrationTime { get; }

        /// <summary>
        /// Gets flow transducer legalization count.
        /// </summary>
        public uint FlowTransducerLegalizationCount { get; }

        /// <summary>
        /// Gets flow transducer legalization time.
        /// </summary>
        public uint FlowTransducerLegalizationTime { get; }

        /// <summary>
        /// Gets flash write count.
        /// </summary>
        public uint FlashWriteCount { get; }

        /// <summary>
        /// Gets flash read count.
        /// </summary>
        public uint FlashReadCount { get; }

        internal ReceivedByteCountReadEventArgs(uint workTime, uint workTimeWithError, uint workTimeAbnormal, ulong pulseCount, uint receivedByteCount, uint sentByteCount, uint totalFlowTime, uint totalIdleTime, uint sleepModeTime, uint normalWorkModeTime, uint criticalModeTime, uint shortButtonPressureCount, uint longButtonPressureCount, uint lcdCommongGroupDisplayTime, uint lcdGroup1DisplayTime, uint lcdGroup2DisplayTime, uint lcdGroup3DisplayTime, uint lcdGroup4DisplayTime, uint lcdGroup5DisplayTime, uint lcdGroup0DisplayTime, uint input1PulseCount, uint input2PulseCount, uint input3PulseCount, uint input4PulseCount, uint heatTestCount, uint flowTransducerCalibrationCount, uint flowTransducerCalibrationTime, uint flowTransducerLegalizationCount, uint flowTransducerLegalizationTime, uint flashWriteCount, uint flashReadCount,
            ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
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
            LcdCommonGroupDisplayTime = lcdCommongGroupDisplayTime;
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
        }
    }
}
