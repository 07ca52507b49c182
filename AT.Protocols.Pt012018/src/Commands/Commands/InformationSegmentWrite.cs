/*
 * Builds and parses the information segment write command, whose payload is at least 54 bytes
 * long. Decoding reads an InformationSegment from the first 29 bytes and ignores the rest, and
 * encoding appends 25 zero bytes after the segment's own bytes.
 */
using System;
using System.Linq;
using AT.Protocols.Pt012018.Data;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class InformationSegmentWrite : CommandBase
    {
        public InformationSegment InformationSegment { get; private set; }

        public InformationSegmentWrite()
            : base(CommandCodes.InformationSegmentWrite)
        {
        }

        public InformationSegmentWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.InformationSegmentWrite)
        {
        }

        public InformationSegmentWrite(InformationSegment informationSegment)
            : base(CommandCodes.InformationSegmentWrite)
        {
            InformationSegment = informationSegment;
            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length < 54) throw new ArgumentOutOfRangeException("encodedData");

            var data = encodedData.Take(29).ToArray();
            // A 29-byte block of all 0xFF means no segment, so InformationSegment is left as it
            // was, which is null on a freshly built command.
            if (data.Any(b => b != 255))
                InformationSegment = new InformationSegment(data);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // With a 29-byte segment, these 25 zero bytes bring the payload to the 54 bytes that
            // OnDecode requires.
            var emptyPublicPatrons = new byte[25];
            return InformationSegment.EncodedData.Concat(emptyPublicPatrons).ToArray();
        }
    }
}
