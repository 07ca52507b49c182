/*
 * Obsolete reply that holds one fixed 26-byte configuration block read with a chosen byte order.
 * The byte-array constructor stores the byte order first and then calls DecodeRawBytes, which
 * reaches OnDecode; the field constructor sets every property and then calls EncodeContent, which
 * reaches OnEncode. OnDecode and OnEncode use the same offsets, so a decoded reply re-encodes to
 * the same first 26 bytes. A payload shorter than 26 bytes is accepted only as an error reply, and
 * OnEncode writes the status reply through ResponseBase whenever the status is not Ok.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithAdcParameters, " +
              "CalibrationWithTemperatures, NetworkParameters, AdditionalSensorParametersRead, " +
              "ModemParametersRead and MeasurementParametersRead instead.")]
    public class BlockAConfigurationRead : ResponseBase
    {
        /// <summary>
        /// Byte order of every multi-byte field; the parameterless and error constructors leave it
        /// false.
        /// </summary>
        private readonly bool _isLittleEndian;

        public uint Value1Litre
        {
            get;
            private set;
        }

        public uint Value001Litre
        {
            get;
            private set;
        }

        public uint PulseConstant
        {
            get;
            private set;
        }

        public ushort PulseWeight
        {
            get;
            private set;
        }

        public uint FactoryNumber
        {
            get;
            private set;
        }

// ReSharper disable once InconsistentNaming
        public ushort DtInsensitivity
        {
            get;
            private set;
        }

// ReSharper disable once InconsistentNaming
        public ushort Qp
        {
            get;
            private set;
        }

        public byte HeatUnit
        {
            get;
            private set;
        }

        public byte TypeIi
        {
            get;
            private set;
        }

        public ushort Threshold
        {
            get;
            private set;
        }

        public BlockAConfigurationRead()
            : base(CommandCodes.ReadBlockAConfiguration)
        {}

        public BlockAConfigurationRead(byte[] encodedData, bool isLittleEndian)
            : base(CommandCodes.ReadBlockAConfiguration)
        {
            // Must be set before DecodeRawBytes, because OnDecode reads it for every multi-byte
            // field.
            _isLittleEndian = isLittleEndian;
            DecodeRawBytes(encodedData);
        }

        public BlockAConfigurationRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ReadBlockAConfiguration)
        {}

        public BlockAConfigurationRead(uint value1Litre, uint value001Litre, uint pulseConstant, ushort pulseWeight, uint factoryNumber,
                                       ushort dtInsensitivity, ushort qp, byte heatUnit, byte typeIi, ushort threshold, bool isLittleEndian)
            : base(CommandCodes.ReadBlockAConfiguration)
        {
            Value1Litre = value1Litre;
            Value001Litre = value001Litre;
            PulseConstant = pulseConstant;
            PulseWeight = pulseWeight;
            FactoryNumber = factoryNumber;
            DtInsensitivity = dtInsensitivity;
            Qp = qp;
            HeatUnit = heatUnit;
            TypeIi = typeIi;
            Threshold = threshold;
            _isLittleEndian = isLittleEndian;

            // All properties and the byte order are set before encoding, since OnEncode reads them
            // all.
            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }
            // Shorter payloads, such as a 2-byte error reply, go to base.OnDecode; if that leaves
            // the status Ok, the data is too short and throws.
            if (encodedData.Length < 26)
            {
                base.OnDecode(encodedData);
                if (StatusCode != StatusCodes.Ok)
                {
                    return null;
                }

                throw new ArgumentOutOfRangeException("encodedData");
            }

            // The layout is 4+4+4+2+4+2+2+1+1+2 = 26 bytes: offsets 0, 4 and 8 hold uints, 12 a
            // ushort, 14 a uint, 18 and 20 ushorts, 22 and 23 single bytes, and 24 a ushort. Bytes
            // after 25 are ignored.
            Value1Litre = BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 0);
            Value001Litre = BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 4);
            PulseConstant = BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 8);
            PulseWeight = BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 12);
            FactoryNumber = BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 14);
            DtInsensitivity = BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 18);
            Qp = BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 20);
            HeatUnit = encodedData[22];
            TypeIi = encodedData[23];
            Threshold = BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 24);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Error replies are encoded by ResponseBase, so none of the field properties are
            // written.
            if (StatusCode != StatusCodes.Ok)
            {
                return base.OnEncode(value);
            }

            // Same offsets as OnDecode, so a decoded reply re-encodes to the same 26 bytes.
            var result = new byte[26];

            BitConverterExtension.GetBytes(Value1Litre, _isLittleEndian, result, 0);
            BitConverterExtension.GetBytes(Value001Litre, _isLittleEndian, result, 4);
            BitConverterExtension.GetBytes(PulseConstant, _isLittleEndian, result, 8);
            BitConverterExtension.GetBytes(PulseWeight, _isLittleEndian, result, 12);
            BitConverterExtension.GetBytes(FactoryNumber, _isLittleEndian, result, 14);
            BitConverterExtension.GetBytes(DtInsensitivity, _isLittleEndian, result, 18);
            BitConverterExtension.GetBytes(Qp, _isLittleEndian, result, 20);
            result[22] = HeatUnit;
            result[23] = TypeIi;
            BitConverterExtension.GetBytes(Threshold, _isLittleEndian, result, 24);

            return result;
        }
    }
}
