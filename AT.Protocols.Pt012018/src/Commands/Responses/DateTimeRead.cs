/*
 * Decodes and encodes a six-byte reply to the apparatus date and time read. Bytes 0 to 3 carry a
 * Timestamp2000 value, byte 4 a signed time zone and byte 5 a 0 or 1 saving-time flag. Error
 * replies carry only a status and are left to the base class.
 */
using ReceiveStatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;

using AT.Utils.Conversions;

using AT.Protocols.Pt012018.Data;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DateTimeRead : ResponseBase
    {
        public DateTimeRead()
            : base(CommandCodes.ApparatusDateTimeRead)
        {
        }

        public DateTimeRead(Byte[] data)
            : base(data, CommandCodes.ApparatusDateTimeRead)
        {
        }

        public DateTimeRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ApparatusDateTimeRead)
        {
        }

        public DateTimeRead(DateTime dateTime, SByte timeZone, Boolean savingTime)
            : base(CommandCodes.ApparatusDateTimeRead)
        {
            DateTime = dateTime;
            TimeZone = timeZone;
            SavingTime = savingTime;
            EncodeContent();
        }

        public DateTime DateTime { get; private set; }

        public SByte TimeZone { get; private set; }

        public Boolean SavingTime { get; private set; }

        /// <summary>
        /// If the payload is shorter than six bytes, the base class reads it as a status. A non-Ok
        /// status returns null with no values set, and an Ok status throws.
        /// </summary>
        protected override Object OnDecode(Byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            if (dataBytes.Length < 6)
            {
                base.OnDecode(dataBytes);
                if (StatusCode != ReceiveStatusCodes.Ok && dataBytes.Length < 6) return null;
                throw new ArgumentOutOfRangeException("dataBytes");
            }
            // Byte 5 is checked before any property is set, so a rejected reply leaves the old
            // values in place.
            if (dataBytes[5] > 1) throw new ArgumentOutOfRangeException("dataBytes");
            DateTime = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(dataBytes, true, 0, 4));
            // The raw byte is read as two's complement, so 0xFE becomes -2.
            TimeZone = (SByte)dataBytes[4];
            SavingTime = dataBytes[5] == 1;
            return null;
        }

        protected override Byte[] OnEncode(Object value)
        {
            if (StatusCode != ReceiveStatusCodes.Ok) return base.OnEncode(value);
            var encodedData = new Byte[6];
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(DateTime), true, 4, encodedData, 0);
            encodedData[4] = unchecked((Byte)TimeZone);
            // When saving time is off, byte 5 keeps the array's default of zero.
            if (SavingTime) encodedData[5] = 1;
            return encodedData;
        }
    }
}
