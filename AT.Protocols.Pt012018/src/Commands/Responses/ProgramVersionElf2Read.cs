/*
 * Reply to the ELF2 program version read: major, minor, release and build, one byte each.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Four single bytes with no multi-byte conversion, so the byte-order flag used elsewhere plays
    /// no part in this reply.
    /// </summary>
    public class ProgramVersionElf2Read : ResponseBase
    {
        public ProgramVersionElf2Read() : base(CommandCodes.ProgramVersionElf2Read) { }

        public ProgramVersionElf2Read(byte[] data) : base(data, CommandCodes.ProgramVersionElf2Read) { }

        public ProgramVersionElf2Read(ErrorCodes errorCode) : base(errorCode, CommandCodes.ProgramVersionElf2Read) { }

        /// <summary>
        /// All four parts are set before EncodeContent so the payload holds them.
        /// </summary>
        public ProgramVersionElf2Read(byte major, byte minor, byte release, byte build) : base(CommandCodes.ProgramVersionElf2Read)
        {
            Major = major;
            Minor = minor;
            Release = release;
            Build = build;
            EncodeContent();
        }

        public byte Major { get; private set; }

        public byte Minor { get; private set; }

        public byte Release { get; private set; }

        public byte Build { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // Four bytes are expected; on an error reply every part stays 0, which would read as
            // version 0.0.0.0.
            if (IsErrorReply(encodedData, 4)) return null;
            Major = encodedData[0];
            Minor = encodedData[1];
            Release = encodedData[2];
            Build = encodedData[3];
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            // The array order Major, Minor, Release, Build must match the indexes 0 to 3 that
            // OnDecode reads.
            return new[] { Major, Minor, Release, Build };
        }
    }
}
