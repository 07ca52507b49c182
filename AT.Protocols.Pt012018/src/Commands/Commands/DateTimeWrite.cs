/*
 * Builds the date-and-time write command as a 10-byte payload: a 4-byte client id, a 4-byte
 * timestamp, a signed time-zone byte and a daylight-saving flag byte. The four-argument
 * constructor assigns every property before calling EncodeContent. The byte[] constructor hands
 * raw data to the base class instead. OnDecode and OnEncode use the same offsets, so a payload
 * built by OnEncode decodes back to the same values.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Write date and time: part 2 address (CMD: 73H RSP: F3H).
    /// </summary>
    public class DateTimeWrite : CommandBase
    {
        #region constructors

        public DateTimeWrite()
            : base(CommandCodes.DateTimeWriteData2)
        {
        }

        public DateTimeWrite(byte[] data)
            : base(data, CommandCodes.DateTimeWriteData2)
        {
        }

        public DateTimeWrite(UInt32 clientId, DateTime dateTime, sbyte timeZone, bool savingTime)
            : base(CommandCodes.DateTimeWriteData2)
        {
            ClientId = clientId;
            DateTime = dateTime;
            TimeZone = timeZone;
            SavingTime = savingTime;

            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }
        public DateTime DateTime { get; private set; }
        public sbyte TimeZone { get; private set; }
        public bool SavingTime { get; private set; }

        #endregion

        #region methods

        #region methods private

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }
            
            // At least 10 bytes are required, and the flag byte at index 9 must be 0 or 1, so a
            // value such as 2 throws rather than reading as true; bytes past index 9 are ignored.
            if (dataBytes.Length < 10 || dataBytes[9] > 1)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0, 4);
            // Bytes 4 to 7 hold a raw 32-bit timestamp that DecodeTimestamp turns into a DateTime;
            // OnEncode uses GetTimestamp to go the other way.
            DateTime = dataBytes.ToUInt32(true, 4, 4).DecodeTimestamp();
            // The cast keeps the sign, so byte 0xFF reads as -1.
            TimeZone = (sbyte)dataBytes[8];
            SavingTime = dataBytes[9] == 1;

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // A new array is zero-filled, so byte 9 already means false when SavingTime is not
            // set.
            var result = new byte[10];

            ClientId.GetBytes(true, 4, result, 0);
            DateTime.GetTimestamp().GetBytes(true, 4, result, 4);
            // Two's-complement cast: a zone of -2 is written as 0xFE, which OnDecode turns back
            // into -2.
            result[8] = (Byte)TimeZone;
            if (SavingTime)
            {
                result[9] = 1;
            }

            return result;
        }

        #endregion
        #endregion
    }
}
