/*
 * Encodes and decodes an 8-byte payload: ClientId as a 4-byte little-endian integer at offset 0
 * and ClientNumber as 8 BCD digits in 4 bytes at offset 4. The value constructor encodes
 * immediately, and OnDecode reads the same offsets and ignores extra bytes.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Represents the "Client number write" command.
    /// </summary>
    public class ClientNumberWrite: CommandBase
	{
        public ClientNumberWrite() : base(CommandCodes.ClientNumberWrite)
        { }

        public ClientNumberWrite(byte[] data)
            : base(data, CommandCodes.ClientNumberWrite)
        { }

        public ClientNumberWrite(uint clientId, uint clientNumber)
            : base(CommandCodes.ClientNumberWrite)
        {
            ClientId = clientId;
            ClientNumber = clientNumber;

            EncodeContent();
        }

        public uint ClientId { get; private set; }
        
        public uint ClientNumber { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new ArgumentNullException("dataBytes");

            // Needs 4 bytes of ID plus 4 bytes of BCD.
            if (dataBytes.Length < 8)
                throw new ArgumentOutOfRangeException("dataBytes");


            ClientId = BitConverterExtension.ToUInt32(dataBytes, true, 0, 4);
			ClientNumber = Bcd.ToUInt32(dataBytes, true, 4, 4);


		    return null;
		}

        protected override byte[] OnEncode(object value)
        {
            var serializedBytes = new byte[8];

            BitConverterExtension.GetBytes(ClientId, true, 4, serializedBytes, 0);

            // Eight BCD digits cap the client number at 99999999; a value of 100000000 would need
            // a ninth digit.
            if (ClientNumber >= 100000000)
            {
                throw new InvalidOperationException("Client number cannot be greater than 99999999.");
            }

            Bcd.GetBytes(ClientNumber, true, serializedBytes, 4, 4);

            return serializedBytes;
        }
	}
}
