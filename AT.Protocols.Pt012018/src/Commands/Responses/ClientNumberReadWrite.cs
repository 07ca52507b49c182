/*
 * Encodes and decodes the ClientNumberReadWrite reply, which holds a client number of up to 8
 * decimal digits in BCD. Optionally, it is preceded by a 4-byte client id. Payloads of 8 bytes or
 * more carry both values; 4 to 7 bytes carry only the number; shorter ones are treated as an error
 * reply. Encoding picks the 8-byte or number-only form depending on whether ClientId has a value.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class ClientNumberReadWrite : ResponseBase
    {
        public ClientNumberReadWrite()
            : base(CommandCodes.ClientNumberReadWrite)
        {}

        public ClientNumberReadWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.ClientNumberReadWrite)
        {}

        public ClientNumberReadWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ClientNumberReadWrite)
        {}

        /// <summary>
        /// Leaves ClientId null, so OnEncode emits the number-only BCD form. The value is set
        /// before EncodeContent because OnEncode reads it.
        /// </summary>
        public ClientNumberReadWrite(uint clientNumber)
            : base(CommandCodes.ClientNumberReadWrite)
        {
            ClientNumber = clientNumber;

            EncodeContent();
        }

        /// <summary>
        /// Sets both values so OnEncode produces the 8-byte form: id at 0..3, number at 4..7.
        /// </summary>
        public ClientNumberReadWrite(uint clientId, uint clientNumber)
            : base(CommandCodes.ClientNumberReadWrite)
        {
            ClientId = clientId;
            ClientNumber = clientNumber;

            EncodeContent();
        }

        public uint ClientNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Nullable so that "no id" can be told apart from an id of 0. A null id selects the
        /// number-only wire form.
        /// </summary>
        public uint? ClientId
        {
            get;
            private set;
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }
            // The base decode is consulted only for payloads under 4 bytes. With a non-Ok status
            // the short payload is accepted as an error reply, but with an Ok status it is
            // rejected.
            if (encodedData.Length < 4)
            {
                base.OnDecode(encodedData);
                if (StatusCode != StatusCodes.Ok)
                {
                    return null;
                }
                
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // The first 4 bytes are read as a plain integer id. The next 4 are read as BCD, so
            // bytes 12 34 56 78 stand for digits 12345678.
            if (encodedData.Length >= 8)
            {
                ClientId = BitConverterExtension.ToUInt32(encodedData, true, 0, 4);
                ClientNumber = Bcd.ToUInt32(encodedData, true, 4, 4);
            }
            else
            {
                ClientNumber = Bcd.ToUInt32(encodedData, true, 4);
            }

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != StatusCodes.Ok)
            {
                return base.OnEncode(value);
            }

            // Four BCD bytes hold 8 digits, so 99999999 is the largest number accepted; 100000000
            // throws here.
            if (ClientNumber > 99999999)
            {
                throw new InvalidOperationException("Client number is out of range.");
            }

            if (!ClientId.HasValue)
            {
                return Bcd.GetBytes(ClientNumber, true);
            }

            // The id is written as a 4-byte integer at offset 0, and the number as 4 BCD bytes at
            // offset 4, which matches the decode layout.
            var result = new byte[8];

            BitConverterExtension.GetBytes(ClientId.Value, true, 4, result, 0);
            Bcd.GetBytes(ClientNumber, true, result, 4, 4);

            return result;
        }
    }
}
