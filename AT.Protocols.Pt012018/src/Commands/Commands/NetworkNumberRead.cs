/*
 * Carries a network number read request whose only payload is a 32-bit client id in little-endian
 * order. The client id constructor encodes it at once, and OnDecode reads it back.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class NetworkNumberRead : CommandBase
    {
        public NetworkNumberRead()
            : base(CommandCodes.NetworkNumberRead)
        { }

        public NetworkNumberRead(byte[] data)
            : base(data, CommandCodes.NetworkNumberRead)
        { }

        public NetworkNumberRead(uint clientId)
            : base(CommandCodes.NetworkNumberRead)
        {
            ClientId = clientId;

            EncodeContent();
        }


        public uint ClientId { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Payloads shorter than four bytes throw before ClientId is touched.
            if (dataBytes.Length < 4) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(isLittleEndian: true);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Encoding uses the same byte order as OnDecode, so a round trip returns the same
            // client id.
            return ClientId.GetBytes(isLittleEndian: true);
        }
    }
}
