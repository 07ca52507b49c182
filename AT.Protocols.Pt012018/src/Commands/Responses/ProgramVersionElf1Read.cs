/*
 * Reply to the ELF1 program version read: the version as ASCII text.
 */
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// The only variable-length reply here: the whole payload is the version text.
    /// </summary>
    public class ProgramVersionElf1Read : ResponseBase
    {
        public ProgramVersionElf1Read() : base(CommandCodes.ProgramVersionElf1Read) { }

        public ProgramVersionElf1Read(byte[] data) : base(data, CommandCodes.ProgramVersionElf1Read) { }

        public ProgramVersionElf1Read(ErrorCodes errorCode) : base(errorCode, CommandCodes.ProgramVersionElf1Read) { }

        public ProgramVersionElf1Read(string version) : base(CommandCodes.ProgramVersionElf1Read)
        {
            Version = version;
            EncodeContent();
        }

        public string Version { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // 0 is passed as the expected length because the text has no fixed size.
            if (IsErrorReply(encodedData, 0)) return null;
            // Every payload byte is decoded as ASCII; bytes above 0x7F come out as '?' with the
            // default ASCII decoder.
            Version = Encoding.ASCII.GetString(encodedData);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            // A null Version encodes as an empty payload, and characters outside ASCII are written
            // as '?'.
            return Encoding.ASCII.GetBytes(Version ?? string.Empty);
        }
    }
}
