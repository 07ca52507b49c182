/*
 * Encodes and decodes the Modbus parameters write command in the same 7-byte layout as the M-Bus
 * variant, but with ModbusBaudRates codes. Bytes 0 to 3 hold a little-endian client id, byte 4 the
 * baud rate code, byte 5 the address and byte 6 the parity. The value constructor encodes at once,
 * and OnDecode fills the same properties from the same offsets.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ModbusParametersWrite : CommandBase
    {
        public ModbusParametersWrite() : base(CommandCodes.ModbusParametersWrite)
        { }

        public ModbusParametersWrite(byte[] data) : base(data, CommandCodes.ModbusParametersWrite)
        { }

        public ModbusParametersWrite(uint clientId, ModbusBaudRates baudRate, byte address, Parities parity) : base(CommandCodes.ModbusParametersWrite)
        {
            ClientId = clientId;
            BaudRate = baudRate;
            Address = address;
            Parity = parity;

            EncodeContent();
        }

        public uint ClientId { get; private set; }
        public ModbusBaudRates BaudRate { get; private set; }
        public byte Address { get; private set; }
        public Parities Parity { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // A parity byte other than 0 or 1 is rejected, while the baud rate and address bytes
            // are taken without any range check.
            if (dataBytes.Length < 7 || dataBytes[6] > 1) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(isLittleEndian: true, length: 4, startIndex: 0);
            BaudRate = (ModbusBaudRates)dataBytes[4];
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
            // Parity is written without the check OnDecode applies, so whatever value the property
            // holds ends up in byte 6.
            data[6] = (byte)Parity;

            return data;
        }
    }
}
