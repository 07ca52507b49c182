/*
 * Reply to the work mode read: a flag byte (bit 0 button pressed, bit 1 flow transducer
 * calibration, bit 2 flow transducer legalization, bit 3 power type misconfiguration), then the
 * work mode as WorkModeChange writes it.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class WorkModeRead : ResponseBase
    {
        public WorkModeRead() : base(CommandCodes.WorkModeRead) { }

        public WorkModeRead(byte[] data) : base(data, CommandCodes.WorkModeRead) { }

        public WorkModeRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.WorkModeRead) { }

        /// <summary>
        /// Builds a successful reply from the four flags and the work mode and encodes it at once.
        /// </summary>
        public WorkModeRead(bool buttonPressed, bool flowTransducerCalibrationFlag, bool flowTransducerLegalizationFlag, bool powerTypeMisconfigurationFlag, HeatMeterWorkModes state)
            : base(CommandCodes.WorkModeRead)
        {
            ButtonPressed = buttonPressed;
            FlowTransducerCalibrationFlag = flowTransducerCalibrationFlag;
            FlowTransducerLegalizationFlag = flowTransducerLegalizationFlag;
            PowerTypeMisconfigurationFlag = powerTypeMisconfigurationFlag;
            State = state;
            EncodeContent();
        }

        public bool ButtonPressed { get; private set; }

        public bool FlowTransducerCalibrationFlag { get; private set; }

        public bool FlowTransducerLegalizationFlag { get; private set; }

        public bool PowerTypeMisconfigurationFlag { get; private set; }

        public HeatMeterWorkModes State { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // Expects two bytes, the flag byte and the work mode byte; on an error reply the
            // properties keep their earlier values.
            if (IsErrorReply(encodedData, 2)) return null;
            // Each flag tests one bit of the first byte; bits 4 to 7 are not read, so any value
            // there is dropped and does not reappear when the reply is encoded again.
            ButtonPressed = (encodedData[0] & 0x01) != 0;
            FlowTransducerCalibrationFlag = (encodedData[0] & 0x02) != 0;
            FlowTransducerLegalizationFlag = (encodedData[0] & 0x04) != 0;
            PowerTypeMisconfigurationFlag = (encodedData[0] & 0x08) != 0;
            // The second byte is cast straight to HeatMeterWorkModes.
            State = (HeatMeterWorkModes)encodedData[1];
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            // Packs the flags into bits 0 to 3 with the rest zero; for example ButtonPressed and
            // FlowTransducerLegalizationFlag alone give 0x01 | 0x04 = 0x05.
            var flags = (ButtonPressed ? 0x01 : 0) | (FlowTransducerCalibrationFlag ? 0x02 : 0) | (FlowTransducerLegalizationFlag ? 0x04 : 0) | (PowerTypeMisconfigurationFlag ? 0x08 : 0);
            // Two bytes in the same order that OnDecode reads them.
            return new[] { (byte)flags, (byte)State };
        }
    }
}
