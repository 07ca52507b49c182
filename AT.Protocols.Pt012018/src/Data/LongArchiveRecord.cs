/*
 * Maps one long archive record to and from a fixed byte layout that starts at an offset the caller
 * gives. The constructor only stores values. The explicit IInternalArchiveRecord members do the
 * work: Encode writes every property into a buffer the caller owns, and Decode overwrites every
 * property from one. Both use the same offsets, so a record survives a round trip. The layout is a
 * timestamp, a type byte, six 32-bit totals, four 5-byte auxiliary pulse input blocks, four
 * averages, eight extremes, and eight timestamps for those extremes. Three static helpers unpack
 * the packed flag byte of each auxiliary block.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data
{
    /// <summary>
    /// Encode and Decode can be reached only through IInternalArchiveRecord. Because this is a
    /// struct, casting a variable to that interface boxes a copy. Values written by Decode are then
    /// visible only through the interface reference that was called, not through the original
    /// variable.
    /// </summary>
    public struct LongArchiveRecord : IInternalArchiveRecord
    {
        /// <summary>
        /// Stores each argument unchanged, with no range or time-zone handling. The four Int6
        /// powers of ten were already limited to -32..31 when converted from sbyte, and they are
        /// stored as sbyte through Int6's implicit conversion.
        /// </summary>
        public LongArchiveRecord(DateTime dateTime, ArchiveRecordTypes type, uint heat, uint coolness, uint volume, uint coolnessVolume, uint workTime, uint workWithErrorTime, bool auxiliaryPulseInput1State, bool auxiliaryPulseInput2State, bool auxiliaryPulseInput3State, bool auxiliaryPulseInput4State, PulseInputUnits auxiliaryPulseInput1Unit, PulseInputUnits auxiliaryPulseInput2Unit, PulseInputUnits auxiliaryPulseInput3Unit, PulseInputUnits auxiliaryPulseInput4Unit, Int6 auxiliaryPulseInput1PowerOfTen, Int6 auxiliaryPulseInput2PowerOfTen, Int6 auxiliaryPulseInput3PowerOfTen, Int6 auxiliaryPulseInput4PowerOfTen, uint auxiliaryPulseInput1Value, uint auxiliaryPulseInput2Value, uint auxiliaryPulseInput3Value, uint auxiliaryPulseInput4Value, ushort averagePower, ushort averageFlow, ushort averageSupplyTemperature, ushort averageReturnTemperature, ushort maximumPower, ushort minimumPower, ushort maximumFlow, ushort minimumFlow, ushort maximumSupplyTemperature, ushort minimumSupplyTemperature, ushort maximumReturnTemperature, ushort minimumReturnTemperature, DateTime maximumPowerDateTime, DateTime minimumPowerDateTime, DateTime maximumFlowDateTime, DateTime minimumFlowDateTime, DateTime maximumSupplyTemperatureDateTime, DateTime minimumSupplyTemperatureDateTime, DateTime maximumReturnTemperatureDateTime, DateTime minimumReturnTemperatureDateTime)
            : this()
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
            AuxiliaryPulseInput1PowerOfTen = auxiliaryPulseInput1PowerOfTen;
            AuxiliaryPulseInput2PowerOfTen = auxiliaryPulseInput2PowerOfTen;
            AuxiliaryPulseInput3PowerOfTen = auxiliaryPulseInput3PowerOfTen;
            AuxiliaryPulseInput4PowerOfTen = auxiliaryPulseInput4PowerOfTen;
            AuxiliaryPulseInput1Value = auxiliaryPulseInput1Value;
            AuxiliaryPulseInput2Value = auxiliaryPulseInput2Value;
            AuxiliaryPulseInput3Value = auxiliaryPulseInput3Value;
            AuxiliaryPulseInput4Value = auxiliaryPulseInput4Value;
            AveragePower = averagePower;
            AverageFlow = averageFlow;
            AverageSupplyTemperature = averageSupplyTemperature;
            AverageReturnTemperature = averageReturnTemperature;
            MaximumPower = maximumPower;
            MinimumPower = minimumPower;
            MaximumFlow = maximumFlow;
            MinimumFlow = minimumFlow;
            MaximumSupplyTemperature = maximumSupplyTemperature;
            MinimumSupplyTemperature = minimumSupplyTemperature;
            MaximumReturnTemperature = maximumReturnTemperature;
            MinimumReturnTemperature = minimumReturnTemperature;
            MaximumPowerDateTime = maximumPowerDateTime;
            MinimumPowerDateTime = minimumPowerDateTime;
            MaximumFlowDateTime = maximumFlowDateTime;
            MinimumFlowDateTime = minimumFlowDateTime;
            MaximumSupplyTemperatureDateTime = maximumSupplyTemperatureDateTime;
            MinimumSupplyTemperatureDateTime = minimumSupplyTemperatureDateTime;
            MaximumReturnTemperatureDateTime = maximumReturnTemperatureDateTime;
            MinimumReturnTemperatureDateTime = minimumReturnTemperatureDateTime;
        }

        public DateTime DateTime { get; private set; }

        public ArchiveRecordTypes Type { get; private set; }

        public uint Heat { get; private set; }

        public uint Coolness { get; private set; }

        public uint Volume { get; private set; }

        public uint CoolnessVolume { get; private set; }

        public uint WorkTime { get; private set; }

        public uint WorkWithErrorTime { get; private set; }

        /// <summary>
        /// Each auxiliary input has a state, a unit, a power of ten and a value. In the encoded
        /// form the first three share one packed byte, and the value takes the four bytes after it.
        /// </summary>
        public bool AuxiliaryPulseInput1State { get; private set; }

        public bool AuxiliaryPulseInput2State { get; private set; }

        public bool AuxiliaryPulseInput3State { get; private set; }

        public bool AuxiliaryPulseInput4State { get; private set; }

        /// <summary>
        /// Encoding keeps only bit 0 of each unit's underlying value, and decoding yields only 0 or
        /// 1.
        /// </summary>
        public PulseInputUnits AuxiliaryPulseInput1Unit { get; private set; }

        public PulseInputUnits AuxiliaryPulseInput2Unit { get; private set; }

        public PulseInputUnits AuxiliaryPulseInput3Unit { get; private set; }

        public PulseInputUnits AuxiliaryPulseInput4Unit { get; private set; }

        /// <summary>
        /// Typed as sbyte, but the packed field holds six signed bits; the constructor's Int6
        /// arguments and the Decode helper both produce values in -32..31.
        /// </summary>
        public sbyte AuxiliaryPulseInput1PowerOfTen { get; private set; }

        public sbyte AuxiliaryPulseInput2PowerOfTen { get; private set; }

        public sbyte AuxiliaryPulseInput3PowerOfTen { get; private set; }

        public sbyte AuxiliaryPulseInput4PowerOfTen { get; private set; }

        public uint AuxiliaryPulseInput1Value { get; private set; }

        public uint AuxiliaryPulseInput2Value { get; private set; }

        public uint AuxiliaryPulseInput3Value { get; private set; }

        public uint AuxiliaryPulseInput4Value { get; private set; }

        public ushort AveragePower { get; private set; }

        public ushort AverageFlow { get; private set; }

        public ushort AverageSupplyTemperature { get; private set; }

        public ushort AverageReturnTemperature { get; private set; }

        public ushort MaximumPower { get; private set; }

        public ushort MinimumPower { get; private set; }

        public ushort MaximumFlow { get; private set; }

        public ushort MinimumFlow { get; private set; }

        public ushort MaximumSupplyTemperature { get; private set; }

        public ushort MinimumSupplyTemperature { get; private set; }

        public ushort MaximumReturnTemperature { get; private set; }

        public ushort MinimumReturnTemperature { get; private set; }

        public DateTime MaximumPowerDateTime { get; private set; }

        public DateTime MinimumPowerDateTime { get; private set; }

        public DateTime MaximumFlowDateTime { get; private set; }

        public DateTime MinimumFlowDateTime { get; private set; }

        public DateTime MaximumSupplyTemperatureDateTime { get; private set; }

        public DateTime MinimumSupplyTemperatureDateTime { get; private set; }

        public DateTime MaximumReturnTemperatureDateTime { get; private set; }

        public DateTime MinimumReturnTemperatureDateTime { get; private set; }

        /// <summary>
        /// Reports EncodedLength, 106, as the record size to callers that use the interface.
        /// </summary>
        int IInternalArchiveRecord.LengthWithCrc
        {
            get
            {
                return EncodedLength;
            }
        }

        /// <summary>
        /// Writes the record from data[index] onward, with fields reaching index+104. The caller
        /// must supply a buffer long enough; otherwise the writes fail partway through, after
        /// earlier bytes are already written. No CRC is computed here.
        /// </summary>
        void IInternalArchiveRecord.Encode(byte[] data, int index)
        {
            // Each DateTime goes through Timestamp2000 to a 32-bit value. Every multi-byte field
            // uses BitConverterExtension with the same true flag that Decode reads with, so the
            // byte order matches in both directions.
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(DateTime), true, data, index);
            // The type is cast to a single byte, so its underlying value must fit in 0..255 to
            // round-trip.
            data[index + 4] = (byte)Type;
            // Six 32-bit totals follow back to back at offsets 5, 9, 13, 17, 21 and 25.
            BitConverterExtension.GetBytes(Heat, true, data, index + 5);
            BitConverterExtension.GetBytes(Coolness, true, data, index + 9);
            BitConverterExtension.GetBytes(Volume, true, data, index + 13);
            BitConverterExtension.GetBytes(CoolnessVolume, true, data, index + 17);
            BitConverterExtension.GetBytes(WorkTime, true, data, index + 21);
            BitConverterExtension.GetBytes(WorkWithErrorTime, true, data, index + 25);

            // Packs bit 7 as the state, bit 6 as the unit's low bit, bit 5 as the power's sign
            // (its bit 7 shifted right by two), and bits 0-4 as the power's low five bits. Because
            // & binds tighter than |, the last term is masked on its own. Example: state true,
            // unit 1 and power -2 give 0x80|0x40|0x20|0x1E = 0xFE.
            data[index + 29] = (byte)(
                (AuxiliaryPulseInput1State ? 0x80 : 0) |
                (((byte)AuxiliaryPulseInput1Unit & 0x01) << 6) |
                (AuxiliaryPulseInput1PowerOfTen & 0x80) >> 2 |
                AuxiliaryPulseInput1PowerOfTen & 0x1f);
            // The input's 32-bit value follows its flag byte; the 5-byte blocks repeat at offsets
            // 29, 34, 39 and 44.
            BitConverterExtension.GetBytes(AuxiliaryPulseInput1Value, true, data, index + 30);

            data[index + 34] = (byte)(
                (AuxiliaryPulseInput2State ? 0x80 : 0) |
                (((byte)AuxiliaryPulseInput2Unit & 0x01) << 6) |
                (AuxiliaryPulseInput2PowerOfTen & 0x80) >> 2 |
                AuxiliaryPulseInput2PowerOfTen & 0x1f);
            BitConverterExtension.GetBytes(AuxiliaryPulseInput2Value, true, data, index + 35);

            data[index + 39] = (byte)(
                (AuxiliaryPulseInput3State ? 0x80 : 0) |
                (((byte)AuxiliaryPulseInput3Unit & 0x01) << 6) |
                (AuxiliaryPulseInput3PowerOfTen & 0x80) >> 2 |
                AuxiliaryPulseInput3PowerOfTen & 0x1f);
            BitConverterExtension.GetBytes(AuxiliaryPulseInput3Value, true, data, index + 40);

            data[index + 44] = (byte)(
                (AuxiliaryPulseInput4State ? 0x80 : 0) |
                (((byte)AuxiliaryPulseInput4Unit & 0x01) << 6) |
                (AuxiliaryPulseInput4PowerOfTen & 0x80) >> 2 |
                AuxiliaryPulseInput4PowerOfTen & 0x1f);
            BitConverterExtension.GetBytes(AuxiliaryPulseInput4Value, true, data, index + 45);

            // Four 16-bit averages occupy offsets 49 to 56. Then eight 16-bit extremes occupy 57
            // to 72, each maximum before its minimum.
            BitConverterExtension.GetBytes(AveragePower, true, data, index + 49);
            BitConverterExtension.GetBytes(AverageFlow, true, data, index + 51);
            BitConverterExtension.GetBytes(AverageSupplyTemperature, true, data, index + 53);
            BitConverterExtension.GetBytes(AverageReturnTemperature, true, data, index + 55);

            BitConverterExtension.GetBytes(MaximumPower, true, data, index + 57);
            BitConverterExtension.GetBytes(MinimumPower, true, data, index + 59);
            BitConverterExtension.GetBytes(MaximumFlow, true, data, index + 61);
            BitConverterExtension.GetBytes(MinimumFlow, true, data, index + 63);
            BitConverterExtension.GetBytes(MaximumSupplyTemperature, true, data, index + 65);
            BitConverterExtension.GetBytes(MinimumSupplyTemperature, true, data, index + 67);
            BitConverterExtension.GetBytes(MaximumReturnTemperature, true, data, index + 69);
            BitConverterExtension.GetBytes(MinimumReturnTemperature, true, data, index + 71);

            // Eight timestamps occupy offsets 73 to 104, in the same order as the extremes above:
            // power, flow, supply temperature, then return temperature, each maximum before its
            // minimum.
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MaximumPowerDateTime), true, data, index + 73);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MinimumPowerDateTime), true, data, index + 77);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MaximumFlowDateTime), true, data, index + 81);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MinimumFlowDateTime), true, data, index + 85);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MaximumSupplyTemperatureDateTime), true, data, index + 89);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MinimumSupplyTemperatureDateTime), true, data, index + 93);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MaximumReturnTemperatureDateTime), true, data, index + 97);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(MinimumReturnTemperatureDateTime), true, data, index + 101);
        }

        /// <summary>
        /// Overwrites every property from data[index] onward, using the offsets Encode writes.
        /// Nothing is validated here, so any length or CRC check is left to the caller.
        /// </summary>
        void IInternalArchiveRecord.Decode(byte[] data, int index)
        {
            DateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index));
            // Any byte is cast to ArchiveRecordTypes without checking that it is a defined member.
            Type = (ArchiveRecordTypes)data[index + 4];
            Heat = BitConverterExtension.ToUInt32(data, true, index + 5);
            Coolness = BitConverterExtension.ToUInt32(data, true, index + 9);
            Volume = BitConverterExtension.ToUInt32(data, true, index + 13);
            CoolnessVolume = BitConverterExtension.ToUInt32(data, true, index + 17);
            WorkTime = BitConverterExtension.ToUInt32(data, true, index + 21);
            WorkWithErrorTime = BitConverterExtension.ToUInt32(data, true, index + 25);

            // Reads the flag byte once and hands it to the three helpers that split it into state,
            // unit and power of ten.
            var data29 = data[index + 29];
            AuxiliaryPulseInput1State = GetAuxiliaryPulseInputState(data29);
            AuxiliaryPulseInput1Unit = GetAuxiliaryPulseInputUnit(data29);
            AuxiliaryPulseInput1PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(data29);
            AuxiliaryPulseInput1Value = BitConverterExtension.ToUInt32(data, true, index + 30);

            var data34 = data[index + 34];
            AuxiliaryPulseInput2State = GetAuxiliaryPulseInputState(data34);
            AuxiliaryPulseInput2Unit = GetAuxiliaryPulseInputUnit(data34);
            AuxiliaryPulseInput2PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(data34);
            AuxiliaryPulseInput2Value = BitConverterExtension.ToUInt32(data, true, index + 35);

            var data39 = data[index + 39];
            AuxiliaryPulseInput3State = GetAuxiliaryPulseInputState(data39);
            AuxiliaryPulseInput3Unit = GetAuxiliaryPulseInputUnit(data39);
            AuxiliaryPulseInput3PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(data39);
            AuxiliaryPulseInput3Value = BitConverterExtension.ToUInt32(data, true, index + 40);

            var data44 = data[index + 44];
            AuxiliaryPulseInput4State = GetAuxiliaryPulseInputState(data44);
            AuxiliaryPulseInput4Unit = GetAuxiliaryPulseInputUnit(data44);
            AuxiliaryPulseInput4PowerOfTen = GetAuxiliaryPulseInputPowerOfTen(data44);
            AuxiliaryPulseInput4Value = BitConverterExtension.ToUInt32(data, true, index + 45);

            AveragePower = BitConverterExtension.ToUInt16(data, true, index + 49);
            AverageFlow = BitConverterExtension.ToUInt16(data, true, index + 51);
            AverageSupplyTemperature = BitConverterExtension.ToUInt16(data, true, index + 53);
            AverageReturnTemperature = BitConverterExtension.ToUInt16(data, true, index + 55);

            MaximumPower = BitConverterExtension.ToUInt16(data, true, index + 57);
            MinimumPower = BitConverterExtension.ToUInt16(data, true, index + 59);
            MaximumFlow = BitConverterExtension.ToUInt16(data, true, index + 61);
            MinimumFlow = BitConverterExtension.ToUInt16(data, true, index + 63);
            MaximumSupplyTemperature = BitConverterExtension.ToUInt16(data, true, index + 65);
            MinimumSupplyTemperature = BitConverterExtension.ToUInt16(data, true, index + 67);
            MaximumReturnTemperature = BitConverterExtension.ToUInt16(data, true, index + 69);
            MinimumReturnTemperature = BitConverterExtension.ToUInt16(data, true, index + 71);

            MaximumPowerDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 73));
            MinimumPowerDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 77));
            MaximumFlowDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 81));
            MinimumFlowDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 85));
            MaximumSupplyTemperatureDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 89));
            MinimumSupplyTemperatureDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 93));
            MaximumReturnTemperatureDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 97));
            MinimumReturnTemperatureDateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(data, true, index + 101));
        }

        /// <summary>
        /// Rebuilds an sbyte from the 6-bit field. Bit 5 is the sign: when it is set, 0xE0 fills
        /// the top three bits before the low five bits are ORed in. Examples: 0x3E gives 0xE0|0x1E
        /// = 0xFE, which is -2; 0x1F gives 31; 0x20 gives 0xE0, which is -32. Bits 6 and 7 are
        /// never read here, so the state and unit cannot leak into the result.
        /// </summary>
        private static sbyte GetAuxiliaryPulseInputPowerOfTen(byte auxiliaryPulseInputUnit)
        {
            // unchecked is needed because results such as 0xFE exceed 127 as an int before the
            // cast.
            return unchecked((sbyte)(((auxiliaryPulseInputUnit & 0x20) > 0 ? 0xe0 : 0) | auxiliaryPulseInputUnit & 0x1f));
        }

        /// <summary>
        /// Shifts bit 6 down and masks it, so the result is always 0 or 1 cast to PulseInputUnits.
        /// </summary>
        private static PulseInputUnits GetAuxiliaryPulseInputUnit(byte auxiliaryPulseInputUnit)
        {
            return (PulseInputUnits)(auxiliaryPulseInputUnit >> 6 & 0x01);
        }

        /// <summary>
        /// True whenever bit 7 is set, regardless of the other bits.
        /// </summary>
        private static bool GetAuxiliaryPulseInputState(byte auxiliaryPulseInputUnit)
        {
            return (auxiliaryPulseInputUnit & 0x80) > 0;
        }

        private const int EncodedLength = 106;
    }
}
