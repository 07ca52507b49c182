/*
 * Holds one hour/day archive record and serialises it into a fixed layout through the explicit
 * IElf1InternalArchiveRecord members. Offsets 0 to 66 match Elf1ErrorArchiveRecord, and four
 * ushort averages follow in place of the error codes. The constructor fixes each auxiliary pulse
 * input at 10 bytes, so the fixed-size copies in Encode stay within the source arrays.
 */
namespace AT.Protocols.Pt012018.Data
{
    using System;
    using AT.Utils.Conversions;

    public class Elf1HourDayArchiveRecord : IElf1InternalArchiveRecord, IElf1ArchiveRecord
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

        public Elf1HourDayArchiveRecord(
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
            ushort averageReturnTemperature)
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

            // Array.Resize zero-pads shorter input, truncates longer input and allocates a
            // zero-filled array for null. The same normalisation is repeated for inputs 2 to 4.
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
        }

        /// <summary>
        /// This is four bytes longer than the error record, because four ushort averages (8 bytes)
        /// take the place of the two error codes (4 bytes). Encode writes offsets 0 to 74 and
        /// leaves the last byte alone.
        /// </summary>
        int IElf1InternalArchiveRecord.LengthWithCrc => 76;

        void IElf1InternalArchiveRecord.Encode(byte[] data, int index)
        {
            // Offsets are relative to index and packed without gaps, so data must hold at least
            // index + 75 bytes.
            BitConverterExtension.GetBytes(RecordId, true, data, index);
            data[index + 4] = Year;
            BitConverterExtension.GetBytes(HourAndMinute, true, data, index + 5);
            data[index + 7] = Day;
            data[index + 8] = Month;
            // Heat is stored in six bytes as its low 16 bits followed by bits 16 to 47. Higher
            // bits have no place in the record.
            BitConverterExtension.GetBytes((ushort)Heat, true, data, index + 9);
            BitConverterExtension.GetBytes((uint)(Heat >> 16), true, data, index + 11);
            BitConverterExtension.GetBytes(HeatVolume, true, data, index + 15);
            BitConverterExtension.GetBytes(WorkTime, true, data, index + 19);
            BitConverterExtension.GetBytes(WorkWithErrorTime, true, data, index + 23);

            // Each auxiliary slice is 10 bytes long, filling offsets 27–36, 37–46, 47–56 and
            // 57–66.
            Array.Copy(AuxiliaryPulseInput1, 0, data, index + 27, 10);
            Array.Copy(AuxiliaryPulseInput2, 0, data, index + 37, 10);
            Array.Copy(AuxiliaryPulseInput3, 0, data, index + 47, 10);
            Array.Copy(AuxiliaryPulseInput4, 0, data, index + 57, 10);

            // The averages take two bytes each at offsets 67, 69, 71 and 73, and the last one ends
            // at offset 74.
            BitConverterExtension.GetBytes(AveragePower, true, data, index + 67);
            BitConverterExtension.GetBytes(AverageFlow, true, data, index + 69);
            BitConverterExtension.GetBytes(AverageEnergySourceTemperature, true, data, index + 71);
            BitConverterExtension.GetBytes(AverageReturnTemperature, true, data, index + 73);
        }
    }
}
