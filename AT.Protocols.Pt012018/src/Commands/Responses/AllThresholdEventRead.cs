/*
 * Carries the device's threshold settings as a 16-byte reply payload and restores them from one.
 * The value constructor stores the eight settings and encodes them at once. The byte-array
 * constructor hands the payload to the base, and OnDecode fills the properties. OnEncode is the
 * exact inverse, using the same offsets and the same true flag for every multi-byte field, so a
 * payload decodes back to the values it was encoded from.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class AllThresholdEventRead: ResponseBase {
        public AllThresholdEventRead()
            : base(CommandCodes.AllThresholdEventRead) {
        }

        public AllThresholdEventRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.AllThresholdEventRead) {
        }

        public AllThresholdEventRead(byte[] data)
            : base(data, CommandCodes.AllThresholdEventRead) {
        }

        public AllThresholdEventRead(
            byte flowMeterDamagedTemperatureDifferenceThreshold,
            byte flowMeterDamagedDetectionTime,
            uint byteCountThreshold,
            ushort reverseVolumeThreshold,
            ushort qr,
            ushort qMin,
            ushort qs,
            ushort qp)
            : base(CommandCodes.AllThresholdEventRead) {

            FlowMeterDamagedTemperatureDifferenceThreshold = flowMeterDamagedTemperatureDifferenceThreshold;
            FlowMeterDamagedDetectionTime = flowMeterDamagedDetectionTime;
            ByteCountThreshold = byteCountThreshold;
            ReverseVolumeThreshold = reverseVolumeThreshold;
            Qr = qr;
            Qmin = qMin;
            Qs = qs;
            Qp = qp;

            // Runs only after all eight properties are assigned, so the encoded content reflects
            // the arguments rather than defaults.
            EncodeContent();
        }

        public byte FlowMeterDamagedTemperatureDifferenceThreshold { get; private set; }
        public byte FlowMeterDamagedDetectionTime { get; private set; }
        public uint ByteCountThreshold { get; private set; }
        public ushort ReverseVolumeThreshold { get; private set; }
        public ushort Qr { get; private set; }
        public ushort Qmin { get; private set; }
        public ushort Qs { get; private set; }
        public ushort Qp { get; private set; }

        protected override object OnDecode(byte[] encodedData) {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Any payload shorter than 16 bytes throws, even a status-only one, while bytes past
            // offset 15 are ignored.
            if (encodedData.Length < 16) throw new ArgumentOutOfRangeException("encodedData");

            FlowMeterDamagedTemperatureDifferenceThreshold = encodedData[0];
            FlowMeterDamagedDetectionTime = encodedData[1];
            // Four bytes at offsets 2 to 5; the remaining fields are two bytes each, packed
            // without gaps up to offset 15.
            ByteCountThreshold = BitConverterExtension.ToUInt32(encodedData, true, 2, 4);
            ReverseVolumeThreshold = BitConverterExtension.ToUInt16(encodedData, true, 6);
            Qr = BitConverterExtension.ToUInt16(encodedData, true, 8);
            Qmin = BitConverterExtension.ToUInt16(encodedData, true, 10);
            Qs = BitConverterExtension.ToUInt16(encodedData, true, 12);
            Qp = BitConverterExtension.ToUInt16(encodedData, true, 14);

            return null; // No value
        }

        protected override byte[] OnEncode(object value) {
            // The fixed size of 16 bytes matches the length OnDecode requires, so every encoded
            // payload passes its length check.
            var buffer = new byte[16];
            
            buffer[0] = FlowMeterDamagedTemperatureDifferenceThreshold;
            buffer[1] = FlowMeterDamagedDetectionTime;
            // The explicit length 4 writes ByteCountThreshold into offsets 2 to 5, mirroring the
            // four-byte read in OnDecode.
            BitConverterExtension.GetBytes(ByteCountThreshold, true, 4, buffer, 2);
            BitConverterExtension.GetBytes(ReverseVolumeThreshold, true, buffer, 6);
            BitConverterExtension.GetBytes(Qr, true, buffer, 8);
            BitConverterExtension.GetBytes(Qmin, true, buffer, 10);
            BitConverterExtension.GetBytes(Qs, true, buffer, 12);
            BitConverterExtension.GetBytes(Qp, true, buffer, 14);

            return buffer;
        }
    }
}
