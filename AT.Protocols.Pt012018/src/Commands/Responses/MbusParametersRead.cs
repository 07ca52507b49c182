/*
 * Reply carrying M-Bus settings as three bytes: baud rate code, address and parity. The value
 * constructor encodes them straight away. Decoding checks only the parity byte, which must be Even
 * or Odd, and rejects any other value.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Enums;
using System;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class MbusParametersRead : ResponseBase
    {
        public MbusParametersRead()
            : base(CommandCodes.MbusParametersRead)
        {
        }

        public MbusParametersRead(byte[] data)
           : base(data, CommandCodes.MbusParametersRead)
        {
           
        }

        public MbusParametersRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.MbusParametersRead)
        {
        }

        public MbusParametersRead(MbusBaudRates baudRate, Byte address, Parities parity)
            :base(CommandCodes.MbusParametersRead)
        {
            this.BaudRate = baudRate;
            this.Address = address;
            this.Parity = parity;

            this.EncodeContent();
        }

        public MbusBaudRates BaudRate { get; private set; }

        public Byte Address { get; private set; }

        public Parities Parity { get; private set; }

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            // A body under three bytes passes only when it is exactly two bytes long and the base
            // decode reports a non-success status. An empty or one-byte body always throws.
            if (dataBytes.Length < 3)
            {
                base.OnDecode(dataBytes);
                if (this.StatusCode != StatusCodes.Success && dataBytes.Length == 2)
                {
                    return null;
                }

                throw new ArgumentOutOfRangeException("dataBytes");
            }

            // The parity check runs before any property is set, so a rejected reply leaves earlier
            // values unchanged.
            if (dataBytes[2] != (byte)Parities.Off
                && dataBytes[2] != (byte)Parities.Even 
                && dataBytes[2] != (byte)Parities.Odd)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            // The baud rate byte is cast to MbusBaudRates without checking that it is defined, and
            // the address byte is taken as it is.
            this.BaudRate = (MbusBaudRates)dataBytes[0];
            this.Address = dataBytes[1];
            this.Parity = (Parities)dataBytes[2];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }
            
            // The byte order matches OnDecode: baud rate, address, parity.
            return new byte[] { (byte)this.BaudRate, this.Address, (byte)this.Parity };
        }
    }
}
