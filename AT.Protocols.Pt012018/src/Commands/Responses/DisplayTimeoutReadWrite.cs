/*
 * Reply to the display timeout read or write command, carrying a single timeout byte. Error
 * replies carry only a status.
 */
using ReceiveStatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DisplayTimeoutReadWrite : ResponseBase
    {
        public DisplayTimeoutReadWrite()
            : base(CommandCodes.DisplayTimeoutReadWrite)
        {
        }

        public DisplayTimeoutReadWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DisplayTimeoutReadWrite)
        {
        }

        public DisplayTimeoutReadWrite(Byte[] data)
            : base(data, CommandCodes.DisplayTimeoutReadWrite)
        {
        }

        public DisplayTimeoutReadWrite(Byte timeout)
            : base(CommandCodes.DisplayTimeoutReadWrite)
        {
            Timeout = timeout;
            EncodeContent();
        }

        public Byte Timeout { get; private set; }

        /// <summary>
        /// An empty payload throws. Every other payload is first given to the base class to read a
        /// status, and byte 0 becomes the timeout only when that status is Ok.
        /// </summary>
        protected override Object OnDecode(Byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length < 1) throw new ArgumentOutOfRangeException("encodedData");
            base.OnDecode(encodedData);
            if (StatusCode != ReceiveStatusCodes.Ok) return null;
            Timeout = encodedData[0];
            return null;
        }

        protected override Byte[] OnEncode(Object value)
        {
            if (StatusCode != ReceiveStatusCodes.Ok) return base.OnEncode(value);
            // An Ok reply is encoded as exactly one byte.
            return new[] { Timeout };
        }
    }
}
