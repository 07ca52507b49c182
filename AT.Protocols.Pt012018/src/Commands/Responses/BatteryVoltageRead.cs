/*
 * Carries the battery voltage as one signed 32-bit value in a four-byte payload, encoded by the
 * value constructor and read back by OnDecode. Error replies skip those bytes and use the base
 * encoding and decoding instead.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class BatteryVoltageRead:ResponseBase {
        public BatteryVoltageRead()
            : base(CommandCodes.BatteryVoltageRead) {
        }

        public BatteryVoltageRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.BatteryVoltageRead) {
        }

        public BatteryVoltageRead(byte[] data)
            : base(data, CommandCodes.BatteryVoltageRead) {
        }

        public BatteryVoltageRead(Int32 batteryVoltage)
            : base(CommandCodes.BatteryVoltageRead) {
            BatteryVoltage = batteryVoltage;

            EncodeContent();
        }

        /// <summary>
        /// Signed, so a value whose sign bit is set decodes as negative.
        /// </summary>
        public int BatteryVoltage { get; private set; }

        protected override object OnDecode(byte[] dataBytes) {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Fewer than four bytes: a non-OK StatusCode after the base decoder returns null with
            // BatteryVoltage at zero, while an OK one throws.
            if (dataBytes.Length < 4) {
                base.OnDecode(dataBytes);
                if (StatusCode != ErrorCodes.OK) return null;
                throw new ArgumentOutOfRangeException("dataBytes");
            }
            
            BatteryVoltage = BitConverterExtension.ToInt32(dataBytes, true, 0);
            return null;
        }

        protected override byte[] OnEncode(object value) {
            if (StatusCode != ErrorCodes.OK) return base.OnEncode(value);

            var buffer = new byte[4];
            BitConverterExtension.GetBytes(BatteryVoltage, true, buffer, 0);
            return buffer;
        }
    }
}
