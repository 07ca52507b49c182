/*
 * Reply to the minimum threshold temperature read: the heat threshold (2 bytes).
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// The payload is a fixed 2 bytes; when StatusCode is anything but NoError, OnEncode defers to
    /// ResponseBase and OnDecode stops at IsErrorReply, so HeatThreshold is meaningful only on a
    /// success reply.
    /// </summary>
    public class MinThresholdTemperatureRead : ResponseBase
    {
        public MinThresholdTemperatureRead() : base(CommandCodes.MinThresholdTemperatureReadElf21) { }

        public MinThresholdTemperatureRead(byte[] data) : base(data, CommandCodes.MinThresholdTemperatureReadElf21) { }

        public MinThresholdTemperatureRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.MinThresholdTemperatureReadElf21) { }

        /// <summary>
        /// HeatThreshold is set before EncodeContent because OnEncode reads it to build the
        /// payload.
        /// </summary>
        public MinThresholdTemperatureRead(ushort heatThreshold) : base(CommandCodes.MinThresholdTemperatureReadElf21)
        {
            HeatThreshold = heatThreshold;
            EncodeContent();
        }

        public ushort HeatThreshold { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // If IsErrorReply flags the data, decoding ends here and HeatThreshold keeps its
            // default of 0.
            if (IsErrorReply(encodedData, 2)) return null;
            HeatThreshold = encodedData.ToUInt16(true, 0);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[2];
            HeatThreshold.GetBytes(true, data, 0);
            return data;
        }
    }
}
