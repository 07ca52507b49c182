/*
 * Builds and parses the payload of the all-threshold event write command, a 20-byte block holding
 * a client id, two single-byte settings, a byte count threshold, a reverse volume threshold and
 * four ushort flow values. The value constructors set properties and then call EncodeContent. The
 * byte[] constructor hands received data to CommandBase, and OnDecode fills the properties back
 * from it. OnEncode and OnDecode use the same offsets and the same true flag for multi-byte
 * fields, so a round trip keeps every field.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class AllThresholdEventWrite : CommandBase
    {
        public AllThresholdEventWrite() : base(CommandCodes.AllThresholdEventWrite)
        {
        }

        public AllThresholdEventWrite(byte[] data) : base(data, CommandCodes.AllThresholdEventWrite)
        {
        }

        /// <summary>
        /// Sets only the byte count threshold. ClientId and every other property stay 0, so the
        /// encoded payload is still 20 bytes, zero everywhere except offsets 6 to 9.
        /// </summary>
        public AllThresholdEventWrite(uint byteCountThreshold) : base(CommandCodes.AllThresholdEventWrite)
        {
            ByteCountThreshold = byteCountThreshold;

            EncodeContent();
        }

        public AllThresholdEventWrite(
            uint clientId,
            byte flowMeterDamagedTemperatureDifferenceThreshold,
            byte flowMeterDamagedDetectionTime,
            uint byteCountThreshold,
            ushort reverseVolumeThreshold,
            ushort qr,
            ushort qMin,
            ushort qs,
            ushort qp
            ) : base(CommandCodes.AllThresholdEventWrite)
        {
            ClientId = clientId;
            FlowMeterDamagedTemperatureDifferenceThreshold = flowMeterDamagedTemperatureDifferenceThreshold;
            FlowMeterDamagedDetectionTime = flowMeterDamagedDetectionTime;
            ByteCountThreshold = byteCountThreshold;
            ReverseVolumeThreshold = reverseVolumeThreshold;
            Qr = qr;
            Qmin = qMin;
            Qs = qs;
            Qp = qp;

            EncodeContent();
        }

        public uint ClientId { get; private set; }

        public byte FlowMeterDamagedTemperatureDifferenceThreshold { get; private set; }

        public byte FlowMeterDamagedDetectionTime { get; private set; }

        public uint ByteCountThreshold { get; private set; }

        public ushort ReverseVolumeThreshold { get; private set; }

        public ushort Qr { get; private set; }

        public ushort Qmin { get; private set; }

        public ushort Qs { get; private set; }

        public ushort Qp { get; private set; }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Input needs at least 20 bytes, and trailing bytes past offset 19 are ignored.
            if (encodedData.Length < 20) throw new ArgumentOutOfRangeException("encodedData");

            ClientId = encodedData.ToUInt32(true, 0);
            FlowMeterDamagedTemperatureDifferenceThreshold = encodedData[4];
            FlowMeterDamagedDetectionTime = encodedData[5];
            // The explicit length of 4 reads bytes 6 to 9, the same span that OnEncode writes with
            // its matching length argument.
            ByteCountThreshold = encodedData.ToUInt32(true, 6, 4);
            ReverseVolumeThreshold = encodedData.ToUInt16(true, 10);
            Qr = encodedData.ToUInt16(true, 12);
            Qmin = encodedData.ToUInt16(true, 14);
            Qs = encodedData.ToUInt16(true, 16);
            Qp = encodedData.ToUInt16(true, 18);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // ClientId fills bytes 0 to 3 and the two single-byte settings fill bytes 4 and 5.
            // ByteCountThreshold takes 6 to 9 and ReverseVolumeThreshold takes 10 to 11. Qr, Qmin,
            // Qs and Qp take two bytes each from 12 to 19.
            var tmp = new byte[20];

            ClientId.GetBytes(true, tmp, 0);
            tmp[4] = FlowMeterDamagedTemperatureDifferenceThreshold;
            tmp[5] = FlowMeterDamagedDetectionTime;
            ByteCountThreshold.GetBytes(true, 4, tmp, 6);
            ReverseVolumeThreshold.GetBytes(true, tmp, 10);
            Qr.GetBytes(true, tmp, 12);
            Qmin.GetBytes(true, tmp, 14);
            Qs.GetBytes(true, tmp, 16);
            Qp.GetBytes(true, tmp, 18);

            return tmp;
        }
    }
}
