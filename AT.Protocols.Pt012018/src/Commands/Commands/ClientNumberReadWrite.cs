/*
 * Handles a request with two forms. The short 5-byte form holds only a serial number, as 4 BCD
 * bytes followed by a zero byte. The 13-byte form holds a binary client ID, the BCD serial number,
 * a flag byte and an optional BCD client number. The serial-only constructor produces the short
 * form and the three-value constructor the long form, while OnDecode picks the form from the
 * payload length.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Represents the "Client number read/write" command.
    /// </summary>
    public class ClientNumberReadWrite: CommandBase
	{
        public uint? ClientId { get; private set; }

        public uint SerialNumber { get; private set; }
        
        public uint? ClientNumber { get; private set; }
        

        public ClientNumberReadWrite(): base(CommandCodes.ClientNumberReadWrite)
        {
        }

        public ClientNumberReadWrite(byte[] encodedData): base(encodedData, CommandCodes.ClientNumberReadWrite)
        {
        }

        public ClientNumberReadWrite(uint serialNumber): base(CommandCodes.ClientNumberReadWrite)
        {
            SerialNumber = serialNumber;

            EncodeContent();
        }

        public ClientNumberReadWrite(uint clientId, uint serialNumber, uint clientNumber): base(CommandCodes.ClientNumberReadWrite)
        {
            ClientId = clientId;
            SerialNumber = serialNumber;
            ClientNumber = clientNumber;

            EncodeContent();
        }


		protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            // Rejects payloads under 5 bytes, short payloads whose fifth byte is non-zero, and
            // long payloads whose flag byte at offset 8 is zero.
            if (encodedData.Length < 5 || (encodedData.Length < 13 && encodedData[4] > 0) || (encodedData.Length >= 13 && encodedData[8] == 0))
                throw new ArgumentOutOfRangeException("encodedData");


	        if (encodedData.Length < 13)
	        {
		        // Eight BCD digits packed in 4 bytes, for example 12345678.
		        SerialNumber = Bcd.ToUInt32(encodedData, true, 0, 4);
	        }
	        else
	        {
		        ClientId = BitConverterExtension.ToUInt32(encodedData, true, 0);
		        SerialNumber = Bcd.ToUInt32(encodedData, true, 4, 4);

		        // Only flag value 1 carries a client number; any other non-zero flag leaves
		        // ClientNumber null.
		        ClientNumber = (encodedData[8] == 0x1?
		            (uint?)Bcd.ToUInt32(encodedData, true, 9, 4):
		            (uint?)null);
	        }

		    return null;
		}


	    protected override byte[] OnEncode(object value)
        {
            // The 13-byte form is used only when both ClientNumber and ClientId are set. Otherwise
            // the payload is 5 bytes, with the last left zero to pass OnDecode's short-form check.
            var requestBytes = new byte[!ClientNumber.HasValue || !ClientId.HasValue? 5: 13];

            // 99999999 is the largest value that eight BCD digits in 4 bytes can hold.
            if (SerialNumber > 99999999)
                throw new InvalidOperationException("Serial number is out of range.");

            // The serial number goes at offset 0 in the short form but at offset 4 in the long
            // form, after the client ID.
            Bcd.GetBytes(SerialNumber, true, requestBytes, !ClientNumber.HasValue || !ClientId.HasValue? 0: 4, 4);


	        if (!ClientNumber.HasValue)
            {
                return requestBytes;
            }

	        if (ClientNumber.Value > 99999999)
	            throw new InvalidOperationException("Client number is out of range.");

	        // Flag 1 tells the decoder that bytes 9 to 12 hold a client number.
	        requestBytes[8] = 0x01;

			BitConverterExtension.GetBytes(ClientId.Value, true, 4, requestBytes, 0);
            Bcd.GetBytes(ClientNumber.Value, true, requestBytes, 9, 4);


		    return requestBytes;
	    }
	}
}
