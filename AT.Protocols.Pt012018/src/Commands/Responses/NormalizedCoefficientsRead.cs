/*
 * Reply to the normalized coefficients read: Th then Tl, 4 bytes each.
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Th and Tl are read and written as 4-byte unsigned values with the same conversion flag, so a
    /// decoded success reply re-encodes to the same bytes.
    /// </summary>
    public class NormalizedCoefficientsRead : ResponseBase
    {
        public NormalizedCoefficientsRead() : base(CommandCodes.NormalizedCoefficientsRead) { }

        public NormalizedCoefficientsRead(byte[] data) : base(data, CommandCodes.NormalizedCoefficientsRead) { }

        public NormalizedCoefficientsRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.NormalizedCoefficientsRead) { }

        /// <summary>
        /// Both coefficients are set before EncodeContent so the encoded payload reflects them.
        /// </summary>
        public NormalizedCoefficientsRead(uint th, uint tl) : base(CommandCodes.NormalizedCoefficientsRead)
        {
            Th = th;
            Tl = tl;
            EncodeContent();
        }

        public uint Th { get; private set; }

        public uint Tl { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // Eight bytes are expected; on an error reply decoding stops here and Th and Tl stay
            // 0.
            if (IsErrorReply(encodedData, 8)) return null;
            Th = encodedData.ToUInt32(true, 0);
            Tl = encodedData.ToUInt32(true, 4);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[8];
            // Th goes to offset 0 and Tl to offset 4, matching OnDecode.
            Th.GetBytes(true, data, 0);
            Tl.GetBytes(true, data, 4);
            return data;
        }
    }
}
