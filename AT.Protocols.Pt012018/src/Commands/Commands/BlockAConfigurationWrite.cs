/*
 * This command is marked Obsolete and packs a 26-byte configuration block of litre counters, a
 * pulse constant, a factory number, several ushort settings and two single bytes. Unlike most
 * commands here, its byte order is chosen per instance through _isLittleEndian, which OnEncode and
 * OnDecode pass to every multi-byte conversion. The value constructor stores the flag before
 * calling EncodeContent. The byte[] constructor stores it before calling DecodeRawBytes, so the
 * flag is in place whenever bytes are built or read.
 */
using System;
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class BlockAConfigurationWrite : CommandBase
    {
        /// <summary>
        /// The field is readonly and can only be set in a constructor. The parameterless
        /// constructor leaves it false.
        /// </summary>
        private readonly bool _isLittleEndian;
        public BlockAConfigurationWrite() : base(CommandCodes.WriteBlockAConfiguration)
        {
        }

        /// <summary>
        /// The bytes go to DecodeRawBytes after _isLittleEndian is set, not to the base
        /// constructor, which runs before this body. That way OnDecode reads them in the chosen
        /// order.
        /// </summary>
        public BlockAConfigurationWrite(byte[] encodedData, bool isLittleEndian) : base(CommandCodes.WriteBlockAConfiguration)
        {
            _isLittleEndian = isLittleEndian;
            DecodeRawBytes(encodedData);
        }

        public BlockAConfigurationWrite(
            uint value1Litre,
            uint value001Litre,
            uint pulseConstant,
            ushort pulseWeight,
            uint factoryNumber,
            ushort dtInsensitivity,
            ushort qp,
            byte heatUnit,
            byte typeIi,
            ushort threshold,
            bool isLittleEndian




            ) : base(CommandCodes.WriteBlockAConfiguration)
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
            // This assignment has to come before EncodeContent, because OnEncode reads the flag
            // for every multi-byte field.
            _isLittleEndian = isLittleEndian;

            EncodeContent();
        }

        public uint Value1Litre { get; private set; }

        public uint Value001Litre { get; private set; }

        public uint PulseConstant { get; private set; }

        public ushort PulseWeight { get; private set; }

        public uint FactoryNumber { get; private set; }
        
        public ushort DtInsensitivity { get; private set; }

        public ushort Qp { get; private set; }

        public byte HeatUnit { get; private set; }

        public byte TypeIi { get; private set; }

        public ushort Threshold { get; private set; }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Input needs at least 26 bytes. For example, bytes 01 00 00 00 at offset 0 give
            // Value1Litre 1 when _isLittleEndian is true, and 16777216 when it is false.
            if (encodedData.Length < 26) throw new ArgumentOutOfRangeException("encodedData");

            Value1Litre = encodedData.ToUInt32(_isLittleEndian, 0);
            Value001Litre = encodedData.ToUInt32(_isLittleEndian, 4);
            PulseConstant = encodedData.ToUInt32(_isLittleEndian, 8);
            PulseWeight = encodedData.ToUInt16(_isLittleEndian, 12);
            FactoryNumber = encodedData.ToUInt32(_isLittleEndian, 14);
            DtInsensitivity = encodedData.ToUInt16(_isLittleEndian, 18);
            Qp = encodedData.ToUInt16(_isLittleEndian, 20);
            HeatUnit = encodedData[22];
            TypeIi = encodedData[23];
            Threshold = encodedData.ToUInt16(_isLittleEndian, 24);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // The three uints sit at 0, 4 and 8, PulseWeight at 12, FactoryNumber at 14,
            // DtInsensitivity at 18 and Qp at 20. HeatUnit and TypeIi take bytes 22 and 23, and
            // Threshold takes 24 to 25.
            var tmp = new byte[26];

            Value1Litre.GetBytes(_isLittleEndian, tmp, 0);
            Value001Litre.GetBytes(_isLittleEndian, tmp, 4);
            PulseConstant.GetBytes(_isLittleEndian, tmp, 8);
            PulseWeight.GetBytes(_isLittleEndian, tmp, 12);
            FactoryNumber.GetBytes(_isLittleEndian, tmp, 14);
            DtInsensitivity.GetBytes(_isLittleEndian, tmp, 18);
            Qp.GetBytes(_isLittleEndian, tmp, 20);
            tmp[22] = HeatUnit;
            tmp[23] = TypeIi;
            Threshold.GetBytes(_isLittleEndian, tmp, 24);

            return tmp;
        }
    }
}
