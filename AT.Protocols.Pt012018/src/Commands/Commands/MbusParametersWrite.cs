/*
 * Encodes and decodes the M-Bus parameters write command as a 7-byte payload. Bytes 0 to 3 hold a
 * little-endian client id, byte 4 a baud rate code, byte 5 the address and byte 6 a parity code.
 * The value constructor encodes immediately, and OnDecode reads back the same offsets.
 */
using System;

using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class MbusParametersWrite : CommandBase
    {
        public MbusParametersWrite() : base(CommandCodes.MbusParametersWrite)
        { }

        public MbusParametersWrite(byte[] data) : base(data, CommandCodes.MbusParametersWrite)
        { }

        public MbusParametersWrite(uint clientId, MbusBaudRates baudRate, byte address, Parities parity) : base(CommandCodes.MbusParametersWrite)
        {
            ClientId = clientId;
            BaudRate = baudRate;
            Address = address;
            Parity = parity;

            EncodeContent();
        }

        public uint ClientId { get; private set; }
        public MbusBaudRates BaudRate { get; private set; }
        public byte Address { get; private set; }
        public Parities Parity { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Decoding rejects a parity byte above 1, so only 0 and 1 pass. Baud rate and address
            // are not range-checked, and bytes past the seventh are ignored.
            if (dataBytes.Length < 7 || dataBytes[6] > 1) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(isLittleEndian: true, length: 4, startIndex: 0);
            BaudRate = (MbusBaudRates)dataBytes[4];
            Address = dataBytes[5];
            Parity = (Parities)dataBytes[6];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            var data = new byte[7];

            ClientId.GetBytes(length: 4, isLittleEndian: true, bytes: data, startIndex: 0);
            data[4] = (byte)BaudRate;
            data[5] = Address;
            // Encoding writes the parity as given, with no check matching the one in OnDecode.
            data[6] = (byte)Parity;

            return data;
        }
    }
}
