/*
 * Reply to the program CRC-32 read: the CRC-32 of the program (4 bytes).
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// A single 4-byte CRC value; the payload exists only when StatusCode is NoError, otherwise
    /// ResponseBase encodes the reply.
    /// </summary>
    public class ProgramCrc32Read : ResponseBase
    {
        public ProgramCrc32Read() : base(CommandCodes.ProgramCrc32Read) { }

        public ProgramCrc32Read(byte[] data) : base(data, CommandCodes.ProgramCrc32Read) { }

        public ProgramCrc32Read(ErrorCodes errorCode) : base(errorCode, CommandCodes.ProgramCrc32Read) { }

        /// <summary>
        /// Crc is set before EncodeContent so the encoded payload carries it.
        /// </summary>
        public ProgramCrc32Read(uint crc) : base(CommandCodes.ProgramCrc32Read)
        {
            Crc = crc;
            EncodeContent();
        }

        public uint Crc { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // Four bytes are expected; on an error reply Crc stays 0, which cannot be told apart
            // from a real zero CRC without checking StatusCode.
            if (IsErrorReply(encodedData, 4)) return null;
            Crc = encodedData.ToUInt32(true, 0);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[4];
            Crc.GetBytes(true, data, 0);
            return data;
        }
    }
}
