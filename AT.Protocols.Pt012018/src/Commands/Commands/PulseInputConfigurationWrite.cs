/*
 * Encodes and decodes the pulse input configuration write command. The payload is a little-endian
 * client id in bytes 0 to 3 followed by four 5-byte blocks, one per pulse input, at offsets 4, 9,
 * 14 and 19. Each block packs the input state, the unit and a 6-bit signed power of ten into one
 * byte, then holds a 16-bit PulseDivisor and a 16-bit PulseWeight, both little-endian. The four
 * blocks repeat the same code with shifted offsets, so any layout change must be made in all four
 * places in both OnDecode and OnEncode.
 */
using System;
using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class PulseInputConfigurationWrite : CommandBase
    {
        public PulseInputConfigurationWrite() : base(CommandCodes.PulseInputConfigurationWrite)
        { }

        public PulseInputConfigurationWrite(byte[] data) : base(data, CommandCodes.PulseInputConfigurationWrite)
        { }

        /// <summary>
        /// OnEncode reads fields from all four configurations, so each one must be supplied.
        /// </summary>
        public PulseInputConfigurationWrite(uint clientId, PulseInputConfiguration pulseInput1, PulseInputConfiguration pulseInput2, PulseInputConfiguration pulseInput3, PulseInputConfiguration pulseInput4) : base(CommandCodes.PulseInputConfigurationWrite)
        {
            ClientId = clientId;
            PulseInput1 = pulseInput1;
            PulseInput2 = pulseInput2;
            PulseInput3 = pulseInput3;
            PulseInput4 = pulseInput4;

            EncodeContent();
        }


        public uint ClientId { get; private set; }
        public PulseInputConfiguration PulseInput1 { get; private set; }
        public PulseInputConfiguration PulseInput2 { get; private set; }
        public PulseInputConfiguration PulseInput3 { get; private set; }
        public PulseInputConfiguration PulseInput4 { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // The minimum of 24 bytes is 4 for the client id plus four blocks of 5, and any extra
            // bytes are ignored.
            if (dataBytes.Length < 24) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(isLittleEndian: true, length: 4, startIndex: 0);

            // The flag byte is split so that bit 7 is InputState, bit 6 is Unit, and bits 0 to 5
            // are PowerOfTen as a signed 6-bit value. Bit 5 is the sign, so when it is set, bits 5
            // to 7 are filled with ones before the cast to sbyte and Int6. For example, 0x3E gives
            // 0xE0 | 0x1E = 0xFE, that is -2, while 0x03 stays 3.
            PulseInput1 = new PulseInputConfiguration((dataBytes[4] & 0x80) > 0,
                                                      (Enums.PulseInputUnits)((dataBytes[4] >> 6) & 0x01),
                                                      (Int6)(sbyte)(((dataBytes[4] & 0x20) > 0 ? 0xE0 : 0x00) | (dataBytes[4] & 0x1F)),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 5),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 7));

            PulseInput2 = new PulseInputConfiguration((dataBytes[9] & 0x80) > 0,
                                                      (Enums.PulseInputUnits)((dataBytes[9] >> 6) & 0x01),
                                                      (Int6)(sbyte)(((dataBytes[9] & 0x20) > 0 ? 0xE0 : 0x00) | (dataBytes[9] & 0x1F)),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 10),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 12));

            PulseInput3 = new PulseInputConfiguration((dataBytes[14] & 0x80) > 0,
                                                      (Enums.PulseInputUnits)((dataBytes[14] >> 6) & 0x01),
                                                      (Int6)(sbyte)(((dataBytes[14] & 0x20) > 0 ? 0xE0 : 0x00) | (dataBytes[14] & 0x1F)),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 15),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 17));

            PulseInput4 = new PulseInputConfiguration((dataBytes[19] & 0x80) > 0,
                                                      (Enums.PulseInputUnits)((dataBytes[19] >> 6) & 0x01),
                                                      (Int6)(sbyte)(((dataBytes[19] & 0x20) > 0 ? 0xE0 : 0x00) | (dataBytes[19] & 0x1F)),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 20),
                                                      dataBytes.ToUInt16(isLittleEndian: true, startIndex: 22));

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // 24 bytes hold the 4-byte client id plus four 5-byte input blocks.
            var data = new byte[24];

            ClientId.GetBytes(isLittleEndian: true, length: 4, bytes: data, startIndex: 0);

            // Rebuilds the flag byte in reverse. Bit 7 comes from InputState, bit 6 from the low
            // bit of Unit, bit 5 from the sign bit 0x80 of PowerOfTen shifted down two places, and
            // bits 0 to 4 from its low bits. A PowerOfTen of -2 has bit 7 set and low bits 0x1E,
            // so it contributes 0x20 | 0x1E = 0x3E, matching the decode example.
            data[4] = (byte)((PulseInput1.InputState ? 0x80 : 0x00) | ((byte)PulseInput1.Unit & 0x01) << 6 | (PulseInput1.PowerOfTen & 0x80) >> 2 | PulseInput1.PowerOfTen & 0x1F);
            // PulseDivisor and PulseWeight sit one and three bytes after each block's flag byte,
            // which is offsets 5 and 7 for the first input.
            PulseInput1.PulseDivisor.GetBytes(isLittleEndian: true, bytes: data, startIndex: 5);
            PulseInput1.PulseWeight.GetBytes(isLittleEndian: true, bytes: data, startIndex: 7);


            data[9] = (byte)((PulseInput2.InputState ? 0x80 : 0x00) | ((byte)PulseInput2.Unit & 0x01) << 6 | (PulseInput2.PowerOfTen & 0x80) >> 2 | PulseInput2.PowerOfTen & 0x1F);
            PulseInput2.PulseDivisor.GetBytes(isLittleEndian: true, bytes: data, startIndex: 10);
            PulseInput2.PulseWeight.GetBytes(isLittleEndian: true, bytes: data, startIndex: 12);


            data[14] = (byte)((PulseInput3.InputState ? 0x80 : 0x00) | ((byte)PulseInput3.Unit & 0x01) << 6 | (PulseInput3.PowerOfTen & 0x80) >> 2 | PulseInput3.PowerOfTen & 0x1F);
            PulseInput3.PulseDivisor.GetBytes(isLittleEndian: true, bytes: data, startIndex: 15);
            PulseInput3.PulseWeight.GetBytes(isLittleEndian: true, bytes: data, startIndex: 17);


            data[19] = (byte)((PulseInput4.InputState ? 0x80 : 0x00) | ((byte)PulseInput4.Unit & 0x01) << 6 | (PulseInput4.PowerOfTen & 0x80) >> 2 | PulseInput4.PowerOfTen & 0x1F);
            PulseInput4.PulseDivisor.GetBytes(isLittleEndian: true, bytes: data, startIndex: 20);
            // The last weight ends at offset 23, filling the 24-byte array exactly.
            PulseInput4.PulseWeight.GetBytes(isLittleEndian: true, bytes: data, startIndex: 22);

            return data;
        }
    }
}
