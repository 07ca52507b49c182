/*
 * Reply to the ELF1 Qp overflow time read: the time (4 bytes).
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// The Obsolete attribute makes the compiler warn at each use, but the class still decodes and
    /// encodes its 4-byte payload.
    /// </summary>
    [Obsolete]
    public class QpOverflowTimeRead : ResponseBase
    {
        public QpOverflowTimeRead() : base(CommandCodes.QpOverflowTimeRead) { }

        public QpOverflowTimeRead(byte[] data) : base(data, CommandCodes.QpOverflowTimeRead) { }

        public QpOverflowTimeRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.QpOverflowTimeRead) { }

        /// <summary>
        /// QpOverflowTime is set before EncodeContent so the payload carries it.
        /// </summary>
        public QpOverflowTimeRead(uint qpOverflowTime) : base(CommandCodes.QpOverflowTimeRead)
        {
            QpOverflowTime = qpOverflowTime;
            EncodeContent();
        }

        public uint QpOverflowTime { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // Four bytes are expected; on an error reply QpOverflowTime stays 0.
            if (IsErrorReply(encodedData, 4)) return null;
            QpOverflowTime = encodedData.ToUInt32(true, 0);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            // A 4-byte buffer filled from offset 0 with the same conversion flag OnDecode uses.
            var data = new byte[4];
            QpOverflowTime.GetBytes(true, data, 0);
            return data;
        }
    }
}
