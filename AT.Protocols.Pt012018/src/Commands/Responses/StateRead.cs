/*
 * Reply to the state read: the jumper state byte, then the low battery voltage timer (2 bytes).
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class StateRead : ResponseBase
    {
        public StateRead() : base(CommandCodes.StateRead) { }

        public StateRead(byte[] data) : base(data, CommandCodes.StateRead) { }

        public StateRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.StateRead) { }

        /// <summary>
        /// Builds a successful reply from a state and a timer value and encodes it right away.
        /// </summary>
        public StateRead(States state, ushort timer) : base(CommandCodes.StateRead)
        {
            State = state;
            Timer = timer;
            EncodeContent();
        }

        public States State { get; private set; }

        public ushort Timer { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // Expects 3 bytes: one state byte and a two-byte timer; on an error reply both
            // properties keep their earlier values.
            if (IsErrorReply(encodedData, 3)) return null;
            State = (States)encodedData[0];
            // Timer sits at bytes 1 and 2, read with the same flag that OnEncode passes to
            // GetBytes.
            Timer = encodedData.ToUInt16(true, 1);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            // Layout mirrors OnDecode: state byte at 0, timer at 1 and 2.
            var data = new byte[3];
            data[0] = (byte)State;
            Timer.GetBytes(true, data, 1);
            return data;
        }
    }
}
