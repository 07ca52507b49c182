/*
 * Response to the auxiliary input read: either a success reply with four inputs, each split into
 * an integer part and a fraction part, or an error reply. The success content is 32 bytes holding
 * eight 4-byte unsigned values. They run input 1 integer, input 1 fraction, input 2 integer and so
 * on up to input 4 fraction, at offsets 0, 4, 8 up to 28. OnDecode and OnEncode use the same
 * offsets and the same true flag, and both pass error replies to ResponseBase.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class AuxiliaryInputRead : ResponseBase
    {
        public uint Input1IntegerPart { get; private set; }
        public uint Input1FractionPart { get; private set; }
        public uint Input2IntegerPart { get; private set; }
        public uint Input2FractionPart { get; private set; }
        public uint Input3IntegerPart { get; private set; }
        public uint Input3FractionPart { get; private set; }
        public uint Input4IntegerPart { get; private set; }
        public uint Input4FractionPart { get; private set; }

        /// <summary>
        /// Leaves all eight parts at zero.
        /// </summary>
        public AuxiliaryInputRead()
            : base(CommandCodes.AuxiliaryInputRead)
        { }

        public AuxiliaryInputRead(byte[] encodedData)
            : base(encodedData, CommandCodes.AuxiliaryInputRead)
        { }

        public AuxiliaryInputRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.AuxiliaryInputRead)
        { }

        /// <summary>
        /// Builds a success reply from the given values; EncodeContent is called only after all
        /// eight are assigned, so any content it produces sees them rather than zeros.
        /// </summary>
        public AuxiliaryInputRead(
            uint input1IntegerPart,
            uint input1FractionPart,
            uint input2IntegerPart,
            uint input2FractionPart,
            uint input3IntegerPart,
            uint input3FractionPart,
            uint input4IntegerPart,
            uint input4FractionPart)
            : base(CommandCodes.AuxiliaryInputRead)
        {
            Input1IntegerPart = input1IntegerPart;
            Input1FractionPart = input1FractionPart;
            Input2IntegerPart = input2IntegerPart;
            Input2FractionPart = input2FractionPart;
            Input3IntegerPart = input3IntegerPart;
            Input3FractionPart = input3FractionPart;
            Input4IntegerPart = input4IntegerPart;
            Input4FractionPart = input4FractionPart;

            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }
            // Anything under 32 bytes goes first to the base decoder. If that leaves a status
            // other than Success, it is an error reply and decoding ends; otherwise a short
            // success reply throws.
            if (encodedData.Length < 32)
            {
                base.OnDecode(encodedData);
                if (StatusCode != ErrorCodes.Success) return null;

                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Bytes past offset 31 are never read. Example: the third value, Input2IntegerPart,
            // starts at offset 8, which is 2 × 4.
            Input1IntegerPart = BitConverterExtension.ToUInt32(encodedData, true, 0);
            Input1FractionPart = BitConverterExtension.ToUInt32(encodedData, true, 4);
            Input2IntegerPart = BitConverterExtension.ToUInt32(encodedData, true, 8);
            Input2FractionPart = BitConverterExtension.ToUInt32(encodedData, true, 12);
            Input3IntegerPart = BitConverterExtension.ToUInt32(encodedData, true, 16);
            Input3FractionPart = BitConverterExtension.ToUInt32(encodedData, true, 20);
            Input4IntegerPart = BitConverterExtension.ToUInt32(encodedData, true, 24);
            Input4FractionPart = BitConverterExtension.ToUInt32(encodedData, true, 28);

            // Always null; the decoded results are kept in the properties.
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Error replies carry no input values, so their encoding is left to the base class.
            if (StatusCode != ErrorCodes.Success)
            {
                return base.OnEncode(value);
            }

            byte[] content = new byte[32];
            BitConverterExtension.GetBytes(Input1IntegerPart, true, content, 0);
            BitConverterExtension.GetBytes(Input1FractionPart, true, content, 4);
            BitConverterExtension.GetBytes(Input2IntegerPart, true, content, 8);
            BitConverterExtension.GetBytes(Input2FractionPart, true, content, 12);
            BitConverterExtension.GetBytes(Input3IntegerPart, true, content, 16);
            BitConverterExtension.GetBytes(Input3FractionPart, true, content, 20);
            BitConverterExtension.GetBytes(Input4IntegerPart, true, content, 24);
            BitConverterExtension.GetBytes(Input4FractionPart, true, content, 28);
            return content;
        }
    }
}
