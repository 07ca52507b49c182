/*
 * Encodes and decodes the LastArchivLastWrite payload, a 5-byte block made of a 32-bit client id
 * in little-endian order in bytes 0 to 3 and a LastArchivType code in byte 4. The value
 * constructor sets both properties and then encodes, while the byte constructor hands raw data to
 * the base class.
 */
using System;

using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class LastArchivLastWrite : CommandBase
    {
        public LastArchivLastWrite() : base(CommandCodes.LastArchivLastWrite)
        { }

        public LastArchivLastWrite(byte[] data) : base(data, CommandCodes.LastArchivLastWrite)
        { }

        public LastArchivLastWrite(uint clientId, LastArchivType type)
            : base(CommandCodes.LastArchivLastWrite)
        {
            ClientId = clientId;
            Type = type;

            EncodeContent();
        }

        public uint ClientId { get; private set; }
        public LastArchivType Type { get; private set; }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Longer payloads are accepted, and only the first five bytes are read.
            if (encodedData.Length < 5) throw new ArgumentOutOfRangeException("encodedData");

            ClientId = encodedData.ToUInt32(isLittleEndian: true, startIndex: 0);
            // The byte is cast with no range check, so values that are not defined members of the
            // enum pass through unchanged.
            Type = (LastArchivType)encodedData[4];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            var data = new byte[5];

            ClientId.GetBytes(isLittleEndian: true, bytes: data, startIndex: 0);
            data[4] = (byte)Type;

            return data;
        }
    }
}
