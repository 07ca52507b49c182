/*
 * Reply to the pulse input configuration read: four inputs of 5 bytes each, packed as in
 * PulseInputConfigurationWrite after its client id (state, unit and power of ten in one byte,
 * then the pulse divisor and the pulse weight).
 */
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Four 5-byte blocks at offsets 0, 5, 10 and 15 in a 20-byte payload, each handled by the
    /// private Decode and Encode helpers.
    /// </summary>
    public class PulseInputConfigurationRead : ResponseBase
    {
        public PulseInputConfigurationRead() : base(CommandCodes.PulseInputConfigurationRead) { }

        public PulseInputConfigurationRead(byte[] data) : base(data, CommandCodes.PulseInputConfigurationRead) { }

        public PulseInputConfigurationRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.PulseInputConfigurationRead) { }

        /// <summary>
        /// All four configurations are stored before EncodeContent; a null one would make Encode
        /// throw when it reads its members.
        /// </summary>
        public PulseInputConfigurationRead(PulseInputConfiguration pulseInput1, PulseInputConfiguration pulseInput2, PulseInputConfiguration pulseInput3, PulseInputConfiguration pulseInput4)
            : base(CommandCodes.PulseInputConfigurationRead)
        {
            PulseInput1 = pulseInput1;
            PulseInput2 = pulseInput2;
            PulseInput3 = pulseInput3;
            PulseInput4 = pulseInput4;
            EncodeContent();
        }

        public PulseInputConfiguration PulseInput1 { get; private set; }

        public PulseInputConfiguration PulseInput2 { get; private set; }

        public PulseInputConfiguration PulseInput3 { get; private set; }

        public PulseInputConfiguration PulseInput4 { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // 20 bytes are four blocks of 5; on an error reply the four properties stay null.
            if (IsErrorReply(encodedData, 20)) return null;
            PulseInput1 = Decode(encodedData, 0);
            PulseInput2 = Decode(encodedData, 5);
            PulseInput3 = Decode(encodedData, 10);
            PulseInput4 = Decode(encodedData, 15);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[20];
            Encode(PulseInput1, data, 0);
            Encode(PulseInput2, data, 5);
            Encode(PulseInput3, data, 10);
            Encode(PulseInput4, data, 15);
            return data;
        }

        private static PulseInputConfiguration Decode(byte[] data, int index)
        {
            // The first byte packs bit 7 as InputState, bit 6 as Unit and bits 0-5 as a signed
            // 6-bit PowerOfTen; when bit 5 is set, OR-ing 0xE0 sign-extends it, so 0xBE gives
            // state true, unit 0 and power 0xFE = -2. Divisor and weight follow at index + 1 and
            // index + 3.
            return new PulseInputConfiguration((data[index] & 0x80) > 0,
                                               (PulseInputUnits)((data[index] >> 6) & 0x01),
                                               (Int6)(sbyte)(((data[index] & 0x20) > 0 ? 0xE0 : 0x00) | (data[index] & 0x1F)),
                                               data.ToUInt16(true, index + 1),
                                               data.ToUInt16(true, index + 3));
        }

        /// <summary>
        /// Inverse of Decode, writing one 5-byte block starting at index.
        /// </summary>
        private static void Encode(PulseInputConfiguration input, byte[] data, int index)
        {
            // Bit 7 of PowerOfTen is moved to bit 5 as the sign and its low 5 bits are kept, so -2
            // (0xFE) becomes 0x20 | 0x1E; with state set and unit 0 the byte is 0xBE, as Decode
            // expects. Only the low bit of Unit survives, and powers outside -32..31 lose their
            // upper bits.
            data[index] = (byte)((input.InputState ? 0x80 : 0x00) | ((byte)input.Unit & 0x01) << 6 | (input.PowerOfTen & 0x80) >> 2 | input.PowerOfTen & 0x1F);
            input.PulseDivisor.GetBytes(true, data, index + 1);
            input.PulseWeight.GetBytes(true, data, index + 3);
        }
    }
}
