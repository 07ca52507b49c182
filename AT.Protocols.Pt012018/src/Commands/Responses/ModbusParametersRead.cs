/*
 * Reply to the Modbus parameters read: baud rate, address and parity, the fields of the write command after its client id.
 */
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Three one-byte fields at offsets 0, 1 and 2; the payload is used only when StatusCode is
    /// NoError, otherwise ResponseBase encodes the reply and IsErrorReply ends decoding.
    /// </summary>
    public class ModbusParametersRead : ResponseBase
    {
        public ModbusParametersRead() : base(CommandCodes.ModbusParametersRead) { }

        public ModbusParametersRead(byte[] data) : base(data, CommandCodes.ModbusParametersRead) { }

        public ModbusParametersRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.ModbusParametersRead) { }

        /// <summary>
        /// All three values are stored before EncodeContent runs, since OnEncode reads them.
        /// </summary>
        public ModbusParametersRead(ModbusBaudRates baudRate, byte address, Parities parity) : base(CommandCodes.ModbusParametersRead)
        {
            BaudRate = baudRate;
            Address = address;
            Parity = parity;
            EncodeContent();
        }

        public ModbusBaudRates BaudRate { get; private set; }

        public byte Address { get; private set; }

        public Parities Parity { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            if (IsErrorReply(encodedData, 3)) return null;
            // The enum casts do not check the byte: a value with no matching ModbusBaudRates or
            // Parities member still decodes, as an undefined enum value, without an exception.
            BaudRate = (ModbusBaudRates)encodedData[0];
            Address = encodedData[1];
            Parity = (Parities)encodedData[2];
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[3];
            // Each enum is cast back to a single byte, in the same order OnDecode reads them.
            data[0] = (byte)BaudRate;
            data[1] = Address;
            data[2] = (byte)Parity;
            return data;
        }
    }
}
