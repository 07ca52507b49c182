/*
 * Reply reporting two log counts, erasable and non-erasable, as 16-bit values in a 4-byte body.
 * OnDecode reads offsets 0 and 2, and OnEncode writes them in the same order. The value
 * constructor calls EncodeContent only after both counts are set.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Enums;
using System;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class LogSizeRead : ResponseBase
    {
        public LogSizeRead()
            :base(CommandCodes.LogSizeRead)
        {
        }
        public LogSizeRead(byte[] data)
           : base(data, CommandCodes.LogSizeRead)
        {
           
        }

        public LogSizeRead(ErrorCodes errorCode)
            :base(errorCode, CommandCodes.LogSizeRead)
        {
        }

        public LogSizeRead(ushort erasableLogCount, ushort nonErasableLogCount)
            :base(CommandCodes.LogSizeRead)
        {
            this.ErasableLogCount = erasableLogCount;
            this.NonErasableLogCount = nonErasableLogCount;

            this.EncodeContent();
        }

        public ushort ErasableLogCount { get; private set; }

        public ushort NonErasableLogCount { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // A body under four bytes is accepted only when the base decode reports a non-success
            // status. With a success status it throws ArgumentOutOfRangeException.
            if (encodedData.Length < 4)
            {
                base.OnDecode(encodedData);

                // Missing part of the data means that the Status Code could be no Success 
                if (this.StatusCode != StatusCodes.Success)
                {
                    return null;
                }
                
                // Status Code Success but still missing some information Not OK
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Each count takes two bytes, for example 300 at offset 0 and 5 at offset 2. Any
            // ushort fits, so there is no range check.
            this.ErasableLogCount = encodedData.ToUInt16(true, 0);
            this.NonErasableLogCount = encodedData.ToUInt16(true, 2);


            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // A non-success reply is encoded by the base class, so the counts are not written.
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            var encodedData = new byte[4]; // 2 * Uint16  

            BitConverterExtension.GetBytes(this.ErasableLogCount, true, encodedData, 0);
            BitConverterExtension.GetBytes(this.NonErasableLogCount, true, encodedData, 2);

            return encodedData;
        }
    }
}
