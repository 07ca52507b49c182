/*
 * Holds one month/year archive record, the largest of the Elf1 record layouts, and serialises it
 * through the explicit IElf1InternalArchiveRecord members. Offsets 0 to 74 match
 * Elf1HourDayArchiveRecord. After them come eight ushort maximum and minimum values, a 32-byte
 * extremum date-time block and an error code. The constructor normalises the four auxiliary pulse
 * inputs to 10 bytes and the extremum block to 32 bytes, so the fixed-length copies in Encode
 * never read past a source array.
 */
namespace AT.Protocols.Pt012018.Data
{
    using System;
    using AT.Utils.Conversions;

    public class Elf1MonthYearArchiveRecord : IElf1InternalArchiveRecord, IElf1ArchiveRecord
    {
        public uint RecordId { get; }
        public byte Year { get; }
        public ushort HourAndMinute { get; }
        public byte Day { get; }
        public byte Month { get; }
        public ulong Heat { get; }
        public uint HeatVolume { get; }
        public uint WorkTime { get; }
        public uint WorkWithErrorTime { get; }
        public byte[] AuxiliaryPulseInput1 { get; }
        public byte[] AuxiliaryPulseInput2 { get; }
        public byte[] AuxiliaryPulseInput3 { get; }
        public byte[] AuxiliaryPulseInput4 { get; }
        public ushort AveragePower { get; }
        public ushort AverageFlow { get; }
        public ushort AverageEnergySourceTemperature { get; }
        public ushort AverageReturnTemperature { get; }
        public ushort MaximumPower { get; }
        public ushort MinimumPower { get; }
        public ushort MaximumFlow { get; }
        public ushort MinimumFlow { get; }
        public ushort MaximumEnergySourceTemperature { get; }
        public ushort MinimumEnergySourceTemperature { get; }
        public ushort MaximumReturnTemperature { get; }
        public ushort MinimumReturnTemperature { get; }
        /// <summary>
        /// A raw 32-byte block kept as bytes; this class does not interpret its internal layout
        /// anywhere.
        /// </summary>
        public byte[] ExtremumDateTime { get; }
        public ushort ErrorCode { get; }
        
        public Elf1MonthYearArchiveRecord(
            uint recordId,
            byte year,
            ushort hourAndMinute,
            byte day,
            byte month,
            ulong heat,
            uint heatVolume,
            uint workTime,
            uint workWithErrorTime,
            byte[] auxiliaryPulseInput1,
            byte[] auxiliaryPulseInput2,
            byte[] auxiliaryPulseInput3,
            byte[] auxiliaryPulseInput4,
            ushort averagePower,
            ushort averageFlow,
            ushort averageEnergySourceTemperature,
            ushort averageReturnTemperature,
            ushort maximumPower,
            ushort minimumPower,
            ushort maximumFlow,
            ushort minimumFlow,
            ushort maximumEnergySourceTemperature,
            ushort minimumEnergySourceTemperature,
            ushort maximumReturnTemperature,
            ushort minimumReturnTemperature,
            byte[] extremumDateTime,
            ushort errorCode)
        {
            RecordId = recordId;
            Year = year;
            HourAndMinute = hourAndMinute;
            Day = day;
            Month = month;
            Heat = heat;
            HeatVolume = heatVolume;
            WorkTime = workTime;
            WorkWithErrorTime = workWithErrorTime;

            // Array.Resize zero-pads, truncates, or for null allocates a zero-filled 10-byte
            // array. Inputs 2 to 4 get the same treatment.
            Array.Resize(ref auxiliaryPulseInput1, 10);
            AuxiliaryPulseInput1 = auxiliaryPulseInput1;

            Array.Resize(ref auxiliaryPulseInput2, 10);
            AuxiliaryPulseInput2 = auxiliaryPulseInput2;

            Array.Resize(ref auxiliaryPulseInput3, 10);
            AuxiliaryPulseInput3 = auxiliaryPulseInput3;

            Array.Resize(ref auxiliaryPulseInput4, 10);
            AuxiliaryPulseInput4 = auxiliaryPulseInput4;

            AveragePower = averagePower;
            AverageFlow = averageFlow;
            AverageEnergySourceTemperature = averageEnergySourceTemperature;
            AverageReturnTemperature = averageReturnTemperature;
            MaximumPower = maximumPower;
            MinimumPower = minimumPower;
            MaximumFlow = maximumFlow;
            MinimumFlow = minimumFlow;
            MaximumEnergySourceTemperature = maximumEnergySourceTemperature;
            MinimumEnergySourceTemperature = minimumEnergySourceTemperature;
            MaximumReturnTemperature = maximumReturnTemperature;
            MinimumReturnTemperature = minimumReturnTemperature;

            // The same normalisation to 32 bytes applies here. A null or short extremum block
            // encodes with trailing zeros, and a longer one loses every byte after the 32nd.
            Array.Resize(ref extremumDateTime, 32);
            ExtremumDateTime = extremumDateTime;

            ErrorCode = errorCode;
        }

        /// <summary>
        /// Encode writes offsets 0 to 124 and does not touch the last byte. The length of 126 is 50
        /// bytes more than the hour/day record: 16 for the extremes, 32 for the date-time block and
        /// 2 for the error code.
        /// </summary>
        int IElf1InternalArchiveRecord.LengthWithCrc => 126;

        void IElf1InternalArchiveRecord.Encode(byte[] data, int index)
        {
            // Fields are packed back to back from index, so data must have at least index + 125
            // bytes. The Array.Copy calls throw if the buffer is shorter.
            BitConverterExtension.GetBytes(RecordId, true, data, index);
            data[index + 4] = Year;
            BitConverterExtension.GetBytes(HourAndMinute, true, data, index + 5);
            data[index + 7] = Day;
            data[index + 8] = Month;
            // Heat is split into its low 16 bits at offsets 9–10 and bits 16 to 47 at offsets
            // 11–14. For Heat 0x0000123456789ABC that is 0x9ABC followed by 0x12345678.
            BitConverterExtension.GetBytes((ushort)Heat, true, data, index + 9);
            BitConverterExtension.GetBytes((uint)(Heat >> 16), true, data, index + 11);
            BitConverterExtension.GetBytes(HeatVolume, true, data, index + 15);
            BitConverterExtension.GetBytes(WorkTime, true, data, index + 19);
            BitConverterExtension.GetBytes(WorkWithErrorTime, true, data, index + 23);

            // Four 10-byte slices start at offsets 27, 37, 47 and 57. Each source array is exactly
            // 10 bytes long after construction.
            Array.Copy(AuxiliaryPulseInput1, 0, data, index + 27, 10);
            Array.Copy(AuxiliaryPulseInput2, 0, data, index + 37, 10);
            Array.Copy(AuxiliaryPulseInput3, 0, data, index + 47, 10);
            Array.Copy(AuxiliaryPulseInput4, 0, data, index + 57, 10);

            BitConverterExtension.GetBytes(AveragePower, true, data, index + 67);
            BitConverterExtension.GetBytes(AverageFlow, true, data, index + 69);
            BitConverterExtension.GetBytes(AverageEnergySourceTemperature, true, data, index + 71);
            BitConverterExtension.GetBytes(AverageReturnTemperature, true, data, index + 73);
            // The extremes come in max/min pairs for power, flow, source temperature and return
            // temperature, two bytes each from offset 75 to 90.
            BitConverterExtension.GetBytes(MaximumPower, true, data, index + 75);
            BitConverterExtension.GetBytes(MinimumPower, true, data, index + 77);
            BitConverterExtension.GetBytes(MaximumFlow, true, data, index + 79);
            BitConverterExtension.GetBytes(MinimumFlow, true, data, index + 81);
            BitConverterExtension.GetBytes(MaximumEnergySourceTemperature, true, data, index + 83);
            BitConverterExtension.GetBytes(MinimumEnergySourceTemperature, true, data, index + 85);
            BitConverterExtension.GetBytes(MaximumReturnTemperature, true, data, index + 87);
            BitConverterExtension.GetBytes(MinimumReturnTemperature, true, data, index + 89);

            // The 32-byte block fills offsets 91–122, which puts the error code at 123–124.
            Array.Copy(ExtremumDateTime, 0, data, index + 91, 32);

            BitConverterExtension.GetBytes(ErrorCode, true, data, index + 123);
        }
    }
}
