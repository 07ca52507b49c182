/*
 * Represents the normalized coefficients read request, whose payload is just a 32-bit
 * little-endian client id. The client id constructor encodes it immediately, the byte constructor
 * hands raw data to the base class, and OnDecode reads the id back.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class NormalizedCoefficientsRead : CommandBase
    {
        public NormalizedCoefficientsRead()
            : base(CommandCodes.NormalizedCoefficientsRead)
        {
        }

        public NormalizedCoefficientsRead(byte[] encodedData)
            : base(encodedData, CommandCodes.NormalizedCoefficientsRead)
        {
        }

        public NormalizedCoefficientsRead(uint clientId) : base(CommandCodes.NormalizedCoefficientsRead)
        {
            ClientId = clientId;

            EncodeContent();
        }

        public uint ClientId { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Anything shorter than four bytes is refused, and any extra bytes are not validated.
            if (dataBytes.Length < 4) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(isLittleEndian: true);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // The explicit length of 4 matches the four bytes that OnDecode requires.
            return ClientId.GetBytes(isLittleEndian: true, length: 4);
        }
    }
}
