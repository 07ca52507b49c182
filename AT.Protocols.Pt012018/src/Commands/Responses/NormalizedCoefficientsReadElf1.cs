/*
 * Reply to the ELF1 normalized coefficients read: Th then Tl, 4 bytes each, as NormalizedCoefficientsRead.
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Payload handling is identical to NormalizedCoefficientsRead; only the command code given to
    /// ResponseBase differs, so a change to the layout of one has to be repeated in the other.
    /// </summary>
    public class NormalizedCoefficientsReadElf1 : ResponseBase
    {
        public NormalizedCoefficientsReadElf1() : base(CommandCodes.NormalizedCoefficientsReadElf1) { }

        public NormalizedCoefficientsReadElf1(byte[] data) : base(data, CommandCodes.NormalizedCoefficientsReadElf1) { }

        public NormalizedCoefficientsReadElf1(ErrorCodes errorCode) : base(errorCode, CommandCodes.NormalizedCoefficientsReadElf1) { }

        /// <summary>
        /// Th and Tl are set before EncodeContent so the payload is built from them.
        /// </summary>
        public NormalizedCoefficientsReadElf1(uint th, uint tl) : base(CommandCodes.NormalizedCoefficientsReadElf1)
        {
            Th = th;
            Tl = tl;
            EncodeContent();
        }

        public uint Th { get; private set; }

        public uint Tl { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // With an error reply decoding stops and both coefficients keep their default of 0.
            if (IsErrorReply(encodedData, 8)) return null;
            Th = encodedData.ToUInt32(true, 0);
            Tl = encodedData.ToUInt32(true, 4);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[8];
            // Same offsets as OnDecode: Th at 0, Tl at 4.
            Th.GetBytes(true, data, 0);
            Tl.GetBytes(true, data, 4);
            return data;
        }
    }
}
