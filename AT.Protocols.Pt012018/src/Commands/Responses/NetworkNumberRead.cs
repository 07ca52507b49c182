/*
 * Reply to the network number read: serial number (BCD), factory number, PID and client number
 * (BCD), 4 bytes each, laid out as in IdentifierRead. The network number itself is the frame's.
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// A fixed 16-byte payload of four 4-byte fields; only a NoError reply carries it.
    /// </summary>
    public class NetworkNumberRead : ResponseBase
    {
        public NetworkNumberRead() : base(CommandCodes.NetworkNumberRead) { }

        public NetworkNumberRead(byte[] data) : base(data, CommandCodes.NetworkNumberRead) { }

        public NetworkNumberRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.NetworkNumberRead) { }

        /// <summary>
        /// All four values are stored before EncodeContent, since OnEncode reads them to build the
        /// payload.
        /// </summary>
        public NetworkNumberRead(uint sn, uint fn, uint pid, uint clientNumber) : base(CommandCodes.NetworkNumberRead)
        {
            Sn = sn;
            Fn = fn;
            Pid = pid;
            ClientNumber = clientNumber;
            EncodeContent();
        }

        public uint Sn { get; private set; }

        public uint Fn { get; private set; }

        public uint Pid { get; private set; }

        public uint ClientNumber { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // 16 is the sum of the four 4-byte fields; on an error reply all four stay 0.
            if (IsErrorReply(encodedData, 16)) return null;
            // Sn and ClientNumber pass through the Bcd helper over 4 bytes while Fn and Pid are
            // plain binary, so the two groups are not interchangeable when moving fields.
            Sn = Bcd.ToUInt32(encodedData, true, 0, 4);
            Fn = encodedData.ToUInt32(true, 4);
            Pid = encodedData.ToUInt32(true, 8);
            ClientNumber = Bcd.ToUInt32(encodedData, true, 12, 4);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[16];
            Bcd.GetBytes(Sn, true, data, 0, 4);
            Fn.GetBytes(true, data, 4);
            Pid.GetBytes(true, data, 8);
            // Encoding mirrors decoding: Bcd for Sn at 0 and ClientNumber at 12, binary for Fn at
            // 4 and Pid at 8.
            Bcd.GetBytes(ClientNumber, true, data, 12, 4);
            return data;
        }
    }
}
