/*
 * Maps the ReadCriticalEventThreshold reply to four threshold properties using a fixed 7-byte
 * layout. The three 16-bit values sit at offsets 0, 2 and 4, and a single byte sits at offset 6.
 * OnDecode and OnEncode use the same offsets, so a decoded reply re-encodes to its first 7 bytes.
 * Shorter payloads are accepted only as error replies.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class CriticalEventThresholdRead : ResponseBase
    {
        public ushort CriticalBatteryVoltage
        {
            get;
            private set;
        }

        public ushort RrefLow
        {
            get;
            private set;
        }

        public ushort RrefHigh
        {
            get;
            private set;
        }

        public byte CriticalDamageThreshold
        {
            get;
            private set;
        }

        public CriticalEventThresholdRead()
            : base(CommandCodes.ReadCriticalEventThreshold)
        {}

        public CriticalEventThresholdRead(byte[] encodedData)
            : base(encodedData, CommandCodes.ReadCriticalEventThreshold)
        {}

        public CriticalEventThresholdRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ReadCriticalEventThreshold)
        {}

        /// <summary>
        /// All four values are assigned before EncodeContent, because OnEncode reads them to build
        /// the payload.
        /// </summary>
        public CriticalEventThresholdRead(ushort criticalBatteryVoltage, ushort rrefLow, ushort rrefHigh, byte criticalDamageThreshold)
            : base(CommandCodes.ReadCriticalEventThreshold)
        {
            CriticalBatteryVoltage = criticalBatteryVoltage;
            RrefLow = rrefLow;
            RrefHigh = rrefHigh;
            CriticalDamageThreshold = criticalDamageThreshold;

            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }
            // Under 7 bytes, the base decode decides: a non-Ok status means an error reply, and
            // the properties keep their defaults (zero). An Ok status with too few bytes throws.
            if (encodedData.Length < 7)
            {
                base.OnDecode(encodedData);
                if (StatusCode != StatusCodes.Ok)
                {
                    return null;
                }

                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Bytes 0–1 hold the battery voltage, 2–3 RrefLow, 4–5 RrefHigh, and byte 6 the damage
            // threshold. Any bytes past 7 are ignored.
            CriticalBatteryVoltage = BitConverterExtension.ToUInt16(encodedData, true, 0);
            RrefLow = BitConverterExtension.ToUInt16(encodedData, true, 2);
            RrefHigh = BitConverterExtension.ToUInt16(encodedData, true, 4);
            CriticalDamageThreshold = encodedData[6];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Error replies are encoded by the base class; the threshold fields are not written.
            if (StatusCode != StatusCodes.Ok)
            {
                return base.OnEncode(value);
            }

            // The 7-byte layout mirrors OnDecode, so the values land at offsets 0, 2, 4 and 6.
            var result = new byte[7];

            BitConverterExtension.GetBytes(CriticalBatteryVoltage, true, result, 0);
            BitConverterExtension.GetBytes(RrefLow, true, result, 2);
            BitConverterExtension.GetBytes(RrefHigh, true, result, 4);
            result[6] = CriticalDamageThreshold;

            return result;
        }
    }
}
