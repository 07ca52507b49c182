/*
 * Encodes and decodes the network number read/write command. Its payload is a 4-byte little-endian
 * client id, a serial number stored as 4 BCD bytes in bytes 4 to 7, and an optional network
 * number. A flag in byte 8 marks presence: 1 means byte 9 holds the number, and 0 leaves
 * NetworkNumber null. Encoding produces 10 bytes when a network number is set and 9 otherwise.
 */
using System;

using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class NetworkNumberReadWrite : CommandBase
    {
        public uint SerialNumber { get; private set; }
        public uint ClientId { get; private set; }
        public byte? NetworkNumber { get; private set; }

        public NetworkNumberReadWrite()
            : base(CommandCodes.NetworkNumberReadWrite)
        { }

        public NetworkNumberReadWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.NetworkNumberReadWrite)
        { }

        public NetworkNumberReadWrite(uint clientId, uint serialNumber, byte? networkNumber) : base(CommandCodes.NetworkNumberReadWrite)
        {
            ClientId = clientId;
            SerialNumber = serialNumber;
            NetworkNumber = networkNumber;

            EncodeContent();
        }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Rejects payloads under 9 bytes, a flag above 1, and a flag of 1 without a tenth byte
            // to hold the number.
            if (encodedData.Length < 9 || encodedData[8] > 1 || encodedData[8] == 1 && encodedData.Length < 10) throw new ArgumentOutOfRangeException("encodedData");

            ClientId = encodedData.ToUInt32(isLittleEndian: true);
            SerialNumber = Bcd.ToUInt32(encodedData, true, 4, 4);
            NetworkNumber = encodedData[8] == 1 ? (byte?)encodedData[9] : null;

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Create the encoded data
            var encodedData = new byte[NetworkNumber.HasValue ? 10 : 9];

            ClientId.GetBytes(isLittleEndian: true, bytes: encodedData);

            // Eight BCD digits hold at most 99999999, so larger serial numbers throw rather than
            // being written in an unreadable form.
            if (SerialNumber > 99999999)
            {
                throw new InvalidOperationException("Serial number is out of range.");
            }

            Bcd.GetBytes(SerialNumber, true, encodedData, 4, 4);

            // Without a network number, byte 8 keeps its zero default, which OnDecode reads as
            // absent.
            if (!NetworkNumber.HasValue) return encodedData;

            encodedData[8] = 1;
            encodedData[9] = NetworkNumber.Value;

            return encodedData;
        }
    }
}
