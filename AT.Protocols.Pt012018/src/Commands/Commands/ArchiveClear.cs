/*
 * Carries the archive clear command, whose only payload is a 4-byte client id. The uint
 * constructor encodes it at once, and OnDecode reads it back from received bytes.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ArchiveClear : CommandBase
    {
        public ArchiveClear() : base(CommandCodes.ArchiveClear)
        {
        }

        public ArchiveClear(byte[] data) : base(data, CommandCodes.ArchiveClear)
        {
        }

        public ArchiveClear(uint clientId) : base(CommandCodes.ArchiveClear)
        {
            ClientId = clientId;

            EncodeContent();
        }

        public uint ClientId { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Fewer than four bytes throws, and any bytes after the first four are ignored.
            if (dataBytes.Length < 4) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(true, 0, 4);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Produces exactly the four bytes that OnDecode reads, with the same true flag.
            return ClientId.GetBytes(true, 4);
        }
    }
}
