/*
 * Builds an event thresholds write as a 12-byte payload. It holds a 4-byte client id, two
 * single-byte flow-meter-damage values, a 4-byte byte-count threshold and a 2-byte reverse volume
 * threshold. The value constructor stores the five fields and encodes them. OnDecode reads the
 * same offsets back, so the two methods must change together if the layout changes.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class EventThresholdsWrite : CommandBase
    {
        #region constructors

        public EventThresholdsWrite()
            : base(CommandCodes.EventThresholdsWrite)
        {
        }

        public EventThresholdsWrite(byte[] data)
            : base(data, CommandCodes.EventThresholdsWrite)
        {
        }

        public EventThresholdsWrite(UInt32 clientId, byte flowMeterDamagedTemperatureDifferenceThreshold, byte flowMeterDamagedDetectionTime, UInt32 byteCountThreshold, UInt16 reverseVolumeThreshold) : base(CommandCodes.EventThresholdsWrite)
        {
            ClientId = clientId;
            FlowMeterDamagedTemperatureDifferenceThreshold = flowMeterDamagedTemperatureDifferenceThreshold; 
            FlowMeterDamagedDetectionTime = flowMeterDamagedDetectionTime;
            ByteCountThreshold = byteCountThreshold;
            ReverseVolumeThreshold = reverseVolumeThreshold;

            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }
        public byte FlowMeterDamagedTemperatureDifferenceThreshold { get; private set; }
        public byte FlowMeterDamagedDetectionTime { get; private set; }
        public UInt32 ByteCountThreshold { get; private set; }
        public UInt16 ReverseVolumeThreshold { get; private set; }

        #endregion

        #region methods

        #region methods private

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            // The layout totals 4+1+1+4+2 = 12 bytes; shorter input throws, and longer input is
            // read only up to index 11.
            if (dataBytes.Length < 12)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0, 4);
            FlowMeterDamagedTemperatureDifferenceThreshold = dataBytes[4];
            FlowMeterDamagedDetectionTime = dataBytes[5];
            // Starts at offset 6, right after the two single bytes, and the 16-bit threshold
            // follows at offset 10.
            ByteCountThreshold = dataBytes.ToUInt32(true, 6, 4);
            ReverseVolumeThreshold = dataBytes.ToUInt16(true, 10);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Offsets are 0 for the client id, 4 and 5 for the byte thresholds, 6 for the byte
            // count and 10 for the reverse volume.
            var result = new byte[12];

            ClientId.GetBytes(true, 4, result, 0);
            result[4] = FlowMeterDamagedTemperatureDifferenceThreshold;
            result[5] = FlowMeterDamagedDetectionTime;
            ByteCountThreshold.GetBytes(true, 4, result, 6);
            ReverseVolumeThreshold.GetBytes(true, result, 10);

            return result;
        }

        #endregion
        #endregion
    }
}
