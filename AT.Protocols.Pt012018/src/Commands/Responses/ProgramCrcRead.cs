/*
 * Reply to the program CRC read: the CRC-16 of the program (2 bytes).
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Same pattern as ProgramCrc32Read but with a 2-byte ushort CRC, so the length passed to
    /// IsErrorReply and the array size are both 2.
    /// </summary>
    public class ProgramCrcRead : ResponseBase
    {
        public ProgramCrcRead() : base(CommandCodes.ProgramCrcRead) { }

        public ProgramCrcRead(byte[] data) : base(data, CommandCodes.ProgramCrcRead) { }

        public ProgramCrcRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.ProgramCrcRead) { }

        /// <summary>
        /// Crc is stored before EncodeContent builds the payload from it.
        /// </summary>
        public ProgramCrcRead(ushort crc) : base(CommandCodes.ProgramCrcRead)
        {
            Crc = crc;
            EncodeContent();
        }

        public ushort Crc { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // On an error reply Crc keeps 0, so StatusCode has to be checked before the value is
            // used.
            if (IsErrorReply(encodedData, 2)) return null;
            Crc = encodedData.ToUInt16(true, 0);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[2];
            Crc.GetBytes(true, data, 0);
            return data;
        }
    }
}
