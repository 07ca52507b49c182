using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data
{
    /// <summary>
    ///     Represents an archive record of <see cref="ArchiveRecordTypes.Short" /> type.
    /// </summary>
    public struct ShortArchiveRecord : IInternalArchiveRecord
    {
        public ShortArchiveRecord(
            DateTime dateTime,
            ArchiveRecordTypes type,
            uint heat,
            uint coolness,
            uint volume,
            uint coolnessVolume,
            uint workTime,
            uint workWithErrorTime,
            bool auxiliaryPulseInput1State,
            bool auxiliaryPulseInput2State,
            bool auxiliaryPulseInput3State,
            bool auxiliaryPulseInput4State,
            PulseInputUnits auxiliaryPulseInput1Unit,
            PulseInputUnits auxiliaryPulseInput2Unit,
            PulseInputUnits auxiliaryPulseInput3Unit,
            PulseInputUnits auxiliaryPulseInput4Unit,
            Int6 auxiliaryPulseInput1PowerOfTen,
            Int6 auxiliaryPulseInput2PowerOfTen,
            Int6 auxiliaryPulseInput3PowerOfTen,
            Int6 auxiliaryPulseInput4PowerOfTen,
            uint auxiliaryPulseInput1Value,
            uint auxiliaryPulseInput2Value,
            uint auxiliaryPulseInput3Value,
            uint auxiliaryPulseInput4Value,
            ushort averagePower,
            ushort averageFlow,
            ushort averageSupplyTemperature,
            ushort averageReturnTemperature)
        {
            DateTime = dateTime;
            Type = type;
            Heat = heat;
            Coolness = coolness;
            Volume = volume;
            CoolnessVolume = coolnessVolume;
            WorkTime = workTime;
            WorkWithErrorTime = workWithErrorTime;
            AuxiliaryPulseInput1State = auxiliaryPulseInput1State;
            AuxiliaryPulseInput2State = auxiliaryPulseInput2State;
            AuxiliaryPulseInput3State = auxiliaryPulseInput3State;
            AuxiliaryPulseInput4State = auxiliaryPulseInput4State;
            AuxiliaryPulseInput1Unit = auxiliaryPulseInput1Unit;
            AuxiliaryPulseInput2Unit = auxiliaryPulseInput2Unit;
            AuxiliaryPulseInput3Unit = auxiliaryPulseInput3Unit;
            AuxiliaryPulseInput4Unit = auxiliaryPulseInput4Unit;
            AuxiliaryPulseInput1PowerOfTen = (sbyte) auxiliaryPulseInput1PowerOfTen;
            AuxiliaryPulseInput2PowerOfTen = (sbyte) auxiliaryPulseInput2PowerOfTen;
            AuxiliaryPulseInput3PowerOfTen = (sbyte) auxiliaryPulseInput3PowerOfTen;
            AuxiliaryPulseInput4PowerOfTen = (sbyte) auxiliaryPulseInput4PowerOfTen;
            AuxiliaryPulseInput1Value = auxiliaryPulseInput1Value;
            AuxiliaryPulseInput2Value = auxiliaryPulseInput2Value;
            AuxiliaryPulseInput3Value = auxiliaryPulseInput3Value;
            AuxiliaryPulseInput4Value = auxiliaryPulseInput4Value;
            AveragePower = averagePower;
            AverageFlow = averageFlow;
            AverageSupplyTemperature = averageSupplyTemperature;
            AverageReturnTemperature = averageReturnTemperature;
        }

        /// <summary>
        ///     Gets the date and time of this record.
        /// </summary>
        public DateTime DateTime { get; private set; }

        /// <summary>
        ///     Gets the type of this record, which is always <see cref="ArchiveRecordTypes.Short" /> for
        ///     <see cref="ShortArchiveRecord" />.
        /// </summary>
        public ArchiveRecordTypes Type { get; private set; }

        /// <summary>
        ///     Gets the accumulated heat in the contour of the heat supply.
        /// </summary>
        public uint Heat { get; private set; }

        /// <summary>
        ///     Gets the accumulated coolness in the contour of cooling.
        /// </summary>
        public uint Coolness { get; private set; }

        /// <summary>
        ///     Gets the accumulated volume of coolant in the heat supply contour.
        /// </summary>
        public uint Volume { get; private set; }

        /// <summary>
        ///     Gets the accumulated volume of coolant in the cold contour.
        /// </summary>
        public uint CoolnessVolume { get; private set; }

        /// <summary>
        ///     Gets the accumulated time of work.
        /// </summary>
        public uint WorkTime { get; private set; }

        /// <summary>
        ///     Gets the accumulated time of work with identified errors.
        /// </summary>
        public uint WorkWithErrorTime { get; private set; }

        /// <summary>
        ///     Gets the flag of exceeding the specified threshold of the first channel of the pulse accumulation of the additional input.
        /// </summary>
        public bool AuxiliaryPulseInput1State { get; private set; }

        /// <summary>
        ///     Gets the flag of exceeding the specified threshold of the second channel of the pulse accumulation of the additional input.
        /// </summary>
        public bool AuxiliaryPulseInput2State { get; private set; }

        /// <summary>
        ///     Gets the flag of exceeding the specified threshold of the third channel of the pulse accumulation of the additional input.
        /// </summary>
        public bool AuxiliaryPulseInput3State { get; private set; }

        /// <summary>
        ///     Gets the flag of exceeding the specified threshold of the fourth channel of the pulse accumulation of the additional input.
        /// </summary>
        public bool AuxiliaryPulseInput4State { get; private set; }

        /// <summary>
        ///     Gets the measurement unit of the first auxiliary pulse input.
        /// </summary>
        public PulseInputUnits AuxiliaryPulseInput1Unit { get; private set; }

        /// <summary>
        ///     Gets the measurement unit of the second auxiliary pulse input.
        /// </summary>
        public PulseInputUnits AuxiliaryPulseInput2Unit { get; private set; }

        /// <summary>
        ///     Gets the measurement unit of the third auxiliary pulse input.
        /// </summary>
        public PulseInputUnits AuxiliaryPulseInput3Unit { get; private set; }

        /// <summary>
        ///     Gets the measurement unit of the fourth auxiliary pulse input.
        /// </summary>
        public PulseInputUnits AuxiliaryPulseInput4Unit { get; private set; }

        /// <summary>
        ///     Gets the power factor of ten of the first auxiliary pulse input.
        /// </summary>
        public sbyte AuxiliaryPulseInput1PowerOfTen { get; private set; }

        /// <summary>
        ///     Gets the power factor of ten of the second auxiliary pulse input.
        /// </summary>
        public sbyte AuxiliaryPulseInput2PowerOfTen { get; private set; }

        /// <summary>
        ///     Gets the power factor of ten of the third auxiliary pulse input.
        /// </summary>
        public sbyte AuxiliaryPulseInput3PowerOfTen { get; private set; }

        /// <summary>
        ///     Gets the power factor of ten of the fourth auxiliary pulse input.
        /// </summary>
        public sbyte AuxiliaryPulseInput4PowerOfTen { get; private set; }

        /// <summary>
        ///     Gets the value of the first channel of the pulse accumulation of the additional input.
        /// </summary>
        public uint AuxiliaryPulseInput1Value { get; private set; }

        /// <summary>
        ///     Gets the value of the second channel of the pulse accumulation of the additional input.
        /// </summary>
        public uint AuxiliaryPulseInput2Value { get; private set; }

        /// <summary>
        ///     Gets the value of the third channel of the pulse accumulation of the additional input.
        /// </summary>
        public uint AuxiliaryPulseInput3Value { get; private set; }

        /// <summary>
        ///     Gets the value of the fourth channel of the pulse accumulation of the additional input.
        /// </summary>
        public uint AuxiliaryPulseInput4Value { get; private set; }

        /// <summary>
        ///     Gets the average power during the measurement.
        /// </summary>
        public ushort AveragePower { get; private set; }

        /// <summary>
        ///     Gets the average flow rate during the measurement.
        /// </summary>
        public ushort AverageFlow { get; private set; }

        /// <summary>
        ///     Gets the average coolant temperature in the supply pipeline during the measurement.
        /// </summary>
        public ushort AverageSupplyTemperature { get; private set; }

        /// <summary>
        ///     Gets the average coolant temperature in the return pipeline during the measurement.
        /// </summary>
        public ushort AverageReturnTemperature { get; private set; }

        int IInternalArchiveRecord.LengthWithCrc => 58;

        void IInternalArchiveRecord.Encode(byte[] data, int index)
        {
            // 32 bit; 0..3 bytes
            Timestamp2000.GetTimestamp(DateTime).GetBytes(true, data, index);

            // 8 bit; 4 byte
            data[index + 4] = (byte) Type;

            // 32 bit; 5..8 bytes
            Heat.GetBytes(true, data, index + 5);

            // 32 bit; 9..12 bytes
            Coolness.GetBytes(true, data, index + 9);

            // 32 bit; 13..16 bytes
            Volume.GetBytes(true, data, index + 13);

            // 32 bit; 17..20 bytes
            CoolnessVolume.GetBytes(true, data, index + 17);

            // 32 bit; 21..24 bytes
            WorkTime.GetBytes(true, data, index + 21);

            // 32 bit; 25..28 bytes
            WorkWithErrorTime.GetBytes(true, data, index + 25);

            // 8 bit; 29 byte
            data[index + 29] = (byte) ((AuxiliaryPulseInput1State ? 0x80 : 0) | ((((byte) AuxiliaryPulseInput1Unit) & 0x01) << 6) | ((AuxiliaryPulseInput1PowerOfTen & 0x80) >> 2) | (AuxiliaryPulseInput1PowerOfTen & 0x1F));

            // 32 bit; 30..33 bytes
            AuxiliaryPulseInput1Value.GetBytes(true, data, index + 30);

            // 8 bit; 34 byte
            data[index + 34] = (byte) ((AuxiliaryPulseInput2State ? 0x80 : 0) | ((((byte) AuxiliaryPulseInput2Unit) & 0x01) << 6) | ((AuxiliaryPulseInput2PowerOfTen & 0x80) >> 2) | (AuxiliaryPulseInput2PowerOfTen & 0x1F));

            // 32 bit; 35..38 bytes
            AuxiliaryPulseInput2Value.GetBytes(true, data, index + 35);

            // 8 bit; 39 byte
            data[index + 39] = (byte) ((AuxiliaryPulseInput3State ? 0x80 : 0) | ((((byte) AuxiliaryPulseInput3Unit) & 0x01) << 6) | ((AuxiliaryPulseInput3PowerOfTen & 0x80) >> 2) | (AuxiliaryPulseInput3PowerOfTen & 0x1F));

            // 32 bit; 40..43 bytes
            AuxiliaryPulseInput3Value.GetBytes(true, data, index + 40);

            // 8 bit; 44 byte
            data[index + 44] = (byte) ((AuxiliaryPulseInput4State ? 0x80 : 0) | ((((byte) AuxiliaryPulseInput4Unit) & 0x01) << 6) | ((AuxiliaryPulseInput4PowerOfTen & 0x80) >> 2) | (AuxiliaryPulseInput4PowerOfTen & 0x1F));

            // 32 bit; 45..48 bytes
            AuxiliaryPulseInput4Value.GetBytes(true, data, index + 45);

            // 16 bit; 49..50 bytes
            AveragePower.GetBytes(true, data, index + 49);

            // 16 bit; 51..52 bytes
            AverageFlow.GetBytes(true, data, index + 51);

            // 16 bit; 53..54 bytes
            AverageSupplyTemperature.GetBytes(true, data, index + 53);

            // 16 bit; 55..56 bytes
            AverageReturnTemperature.GetBytes(true, data, index + 55);
        }

        void IInternalArchiveRecord.Decode(byte[] data, int index)
        {
            // 32 bit; 0..3 bytes
            DateTime = Timestamp2000.DecodeTimestamp(data.ToUInt32(true, index));

            // 8 bit; 4 byte
            Type = (ArchiveRecordTypes) data[index + 4];

            // 32 bit; 5..8 bytes
            Heat = data.ToUInt32(true, index + 5);

            // 32 bit; 9..12 bytes
            Coolness = data.ToUInt32(true, index + 9);

            // 32 bit; 13..16 bytes
            Volume = data.ToUInt32(true, index + 13);

            // 32 bit; 17..20 bytes
            CoolnessVolume = data.ToUInt32(true, index + 17);

            // 32 bit; 21..24 bytes
            WorkTime = data.ToUInt32(true, index + 21);

            // 32 bit; 25..28 bytes
            WorkWithErrorTime = data.ToUInt32(true, index + 25);

            // 8 bit; 29 byte
            var auxiliaryPulseInput1Unit = data[index + 29];
            AuxiliaryPulseInput1State = GetAuxiliaryPulseInputState(auxiliaryPulseInput1Unit);
            AuxiliaryPulseInput1Unit = GetAuxiliaryPulseInputUnit(auxiliaryPulseInput1Unit);
            AuxiliaryPulseInput1PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(auxiliaryPulseInput1Unit);

            // 32 bit; 30..33 bytes
            AuxiliaryPulseInput1Value = data.ToUInt32(true, index + 30);

            // 8 bit; 34 byte
            var auxiliaryPulseInput2Unit = data[index + 34];
            AuxiliaryPulseInput2State = GetAuxiliaryPulseInputState(auxiliaryPulseInput2Unit);
            AuxiliaryPulseInput2Unit = GetAuxiliaryPulseInputUnit(auxiliaryPulseInput2Unit);
            AuxiliaryPulseInput2PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(auxiliaryPulseInput2Unit);

            // 32 bit; 35..38 bytes
            AuxiliaryPulseInput2Value = data.ToUInt32(true, index + 35);

            // 8 bit; 39 byte
            var auxiliaryPulseInput3Unit = data[index + 39];
            AuxiliaryPulseInput3State = GetAuxiliaryPulseInputState(auxiliaryPulseInput3Unit);
            AuxiliaryPulseInput3Unit = GetAuxiliaryPulseInputUnit(auxiliaryPulseInput3Unit);
            AuxiliaryPulseInput3PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(auxiliaryPulseInput3Unit);

            // 32 bit; 40..43 bytes
            AuxiliaryPulseInput3Value = data.ToUInt32(true, index + 40);

            // 8 bit; 44 byte
            var auxiliaryPulseInput4Unit = data[index + 44];
            AuxiliaryPulseInput4State = GetAuxiliaryPulseInputState(auxiliaryPulseInput4Unit);
            AuxiliaryPulseInput4Unit = GetAuxiliaryPulseInputUnit(auxiliaryPulseInput4Unit);
            AuxiliaryPulseInput4PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(auxiliaryPulseInput4Unit);

            // 32 bit; 45..48 bytes
            AuxiliaryPulseInput4Value = data.ToUInt32(true, index + 45);

            // 16 bit; 49..50 bytes
            AveragePower = data.ToUInt16(true, index + 49);

            // 16 bit; 51..52 bytes
            AverageFlow = data.ToUInt16(true, index + 51);

            // 16 bit; 53..54 bytes
            AverageSupplyTemperature = data.ToUInt16(true, index + 53);

            // 16 bit; 55..56 bytes
            AverageReturnTemperature = data.ToUInt16(true, index + 55);
        }

        private static sbyte GetAuxiliaryPulseInputPowerOfTen(byte auxiliaryPulseInputUnit)
        {
            return (sbyte) (((auxiliaryPulseInputUnit & 0x20) > 0 ? 0xE0 : 0) | (auxiliaryPulseInputUnit & 0x1F));
        }

        private static PulseInputUnits GetAuxiliaryPulseInputUnit(byte auxiliaryPulseInputUnit)
        {
            return (PulseInputUnits) ((auxiliaryPulseInputUnit >> 6) & 0x01);
        }

        private static bool GetAuxiliaryPulseInputState(byte auxiliaryPulseInputUnit)
        {
            return (auxiliaryPulseInputUnit & 0x80) > 0;
        }
    }
}
