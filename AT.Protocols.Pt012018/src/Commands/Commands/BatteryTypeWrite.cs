/*
 * Encodes and decodes the battery type write payload, packed into 9 bytes. It holds a client id, a
 * one-byte battery type, a low battery voltage threshold and a work time limit. The value
 * constructor stores them and calls EncodeContent, and OnDecode restores them from received data
 * with the same offsets.
 */
using System;
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class BatteryTypeWrite : CommandBase
    {
        public BatteryTypeWrite() : base(CommandCodes.BatteryTypeWrite)
        {
        }

        public BatteryTypeWrite(byte[] data) : base(data, CommandCodes.BatteryTypeWrite)
        {
        }

        public BatteryTypeWrite(
            uint clientId,
            byte batteryType,
            ushort lowBatteryVoltageThreshold,
            ushort workTimeLimit
            ) : base(CommandCodes.BatteryTypeWrite)
        {
            ClientId = clientId;
            BatteryType = batteryType;
            LowBatteryVoltageThreshold = lowBatteryVoltageThreshold;
            WorkTimeLimit = workTimeLimit;

            EncodeContent();
        }

        public uint ClientId { get; private set; }

        public byte BatteryType { get; private set; }

        public ushort LowBatteryVoltageThreshold { get; private set; }

        public ushort WorkTimeLimit { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            if (dataBytes.Length < 9) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(true);
            BatteryType = dataBytes[4];
            // The two ushort fields start at the odd offsets 5 and 7 because the single
            // BatteryType byte at offset 4 sits between them and the client id, with no padding.
            LowBatteryVoltageThreshold = dataBytes.ToUInt16(true, 5);
            WorkTimeLimit = dataBytes.ToUInt16(true, 7);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // The nine bytes are 4 for ClientId, 1 for BatteryType and 2 each for the two
            // thresholds. OnDecode throws on anything shorter.
            var tmp = new byte[9];

            ClientId.GetBytes(true, tmp, 0);
            tmp[4] = BatteryType;
            LowBatteryVoltageThreshold.GetBytes(true, tmp, 5);
            WorkTimeLimit.GetBytes(true, tmp, 7);
            return tmp;
        }
    }
}
