/*
 * Wraps an InformationSegment in a reply. Decoding needs the segment data plus another 25 bytes
 * and builds the segment from the leading InformationSegment.DataLength bytes. Encoding writes the
 * segment's EncodedData followed by 25 zero bytes.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using System;
using System.Linq;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class InformationSegmentRead : ResponseBase
    {
        public InformationSegment InformationSegment { get; private set; }
        
        public InformationSegmentRead()
            : base(CommandCodes.InformationSegmentRead)
        {
        }

        public InformationSegmentRead(byte[] encodedData)
            : base(encodedData, CommandCodes.InformationSegmentRead)
        {
        }

        public InformationSegmentRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.InformationSegmentRead)
        {
        }

        public InformationSegmentRead(InformationSegment informationSegment)
            : base(CommandCodes.InformationSegmentRead)
        {
            // A null segment is rejected here because OnEncode, called through EncodeContent,
            // reads its EncodedData.
            if (informationSegment == null)
            {
                throw new ArgumentNullException("informationSegment");
            }

            this.InformationSegment = informationSegment;
            this.EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // The body must be DataLength + 25 bytes, that is 1 + 24 beyond the segment. A shorter
            // body is accepted only with a non-success status.
            if (encodedData.Length < (1 + InformationSegment.DataLength + 24))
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


            // Only the leading DataLength bytes go to the segment, and the trailing bytes are not
            // read.
            byte[] informationSegmentData = encodedData.Take(InformationSegment.DataLength).ToArray();
            // not written EEPROM - leave what was set before
            if (informationSegmentData.Any(b => b != 0xFF))
            {
                // If every byte is 0xFF, the earlier InformationSegment is kept, and it stays null
                // when none was ever set.
                this.InformationSegment = new InformationSegment(informationSegmentData);
            }

            // The whole input array is returned as the decode result.
            return encodedData;
        }

        protected override byte[] OnEncode(object value)
        {
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            // These 25 zero bytes make up the 1 + 24 extra bytes OnDecode expects after the
            // segment data.
            byte[] informationSegementEncodedData = new byte[25];

            return InformationSegment.EncodedData.Concat(informationSegementEncodedData).ToArray();
            
        }
    }
}
