/*
 * Carries the battery type byte, a two-byte low-voltage threshold and a two-byte work-time limit
 * in a five-byte payload. The value constructor stores and encodes them. OnDecode reads them back
 * or, for a shorter payload, lets the base decoder classify it as an error reply. OnEncode writes
 * the five bytes only while StatusCode is OK.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class BatteryTypeRead:ResponseBase {
        public BatteryTypeRead()
            : base(CommandCodes.BatteryTypeRead) {
        }
        
        public BatteryTypeRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.BatteryTypeRead) {
        }
        
        public BatteryTypeRead(byte[] data)
            : base(data, CommandCodes.BatteryTypeRead) {
        }

        public BatteryTypeRead(
            byte batteryType,
            ushort lowBatteryVoltageThreshold,
            ushort workTimeLimit)
            : base(CommandCodes.BatteryTypeRead) {
            BatteryType = batteryType;
            LowBatteryVoltageThreshold = lowBatteryVoltageThreshold;
            WorkTimeLimit = workTimeLimit;

            EncodeContent();
        }

        public byte BatteryType { get; private set; }
        public ushort LowBatteryVoltageThreshold { get; private set; }
        public ushort WorkTimeLimit { get; private set; }

        protected override object OnDecode(byte[] dataBytes) {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Under five bytes: after the base decoder, a non-OK StatusCode returns null with the
            // fields at zero, while an OK one throws because the data is truncated.
            if (dataBytes.Length < 5) {
                base.OnDecode(dataBytes);
                if (StatusCode != ErrorCodes.OK) return null;
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            // Type at offset 0, threshold at 1 and 2, work-time limit at 3 and 4; the two-byte
            // fields start at odd offsets, matching OnEncode.
            BatteryType = dataBytes[0];
            LowBatteryVoltageThreshold = BitConverterExtension.ToUInt16(dataBytes, true, 1);
            WorkTimeLimit = BitConverterExtension.ToUInt16(dataBytes, true, 3);
            return null;
        }

        protected override byte[] OnEncode(object value) {
            if (StatusCode != ErrorCodes.OK) return base.OnEncode(value);

            var buffer = new byte[5];
            buffer[0] = BatteryType;
            BitConverterExtension.GetBytes(LowBatteryVoltageThreshold, true, buffer, 1);
            BitConverterExtension.GetBytes(WorkTimeLimit, true, buffer, 3);
            return buffer;
        }
    }
}
