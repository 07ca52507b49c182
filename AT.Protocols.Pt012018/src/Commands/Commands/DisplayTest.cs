/*
 * Builds a display test command with an 8-byte payload: an all-segments byte followed by seven
 * segment characters, one byte each. The character constructor cuts each char down to its low byte
 * before storing it, so the properties only hold values 0 to 255 and the byte casts in OnEncode
 * lose nothing. OnDecode fills the same fields from the first eight bytes.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class DisplayTest : CommandBase
    {
        #region constructors

        public DisplayTest()
            : base(CommandCodes.DisplayTest)
        {
        }

        public DisplayTest(byte[] data)
            : base(data, CommandCodes.DisplayTest)
        {
        }

        public DisplayTest(byte allSegments, char segment1, char segment2, char segment3, char segment4, char segment5, char segment6, char segment7)
            : base(CommandCodes.DisplayTest)
        {
            AllSegments = allSegments;
            // (char)(byte) keeps only the low 8 bits: 'A' stays 'A', while U+0141 becomes U+0041.
            Segment1 = (char)(byte)segment1;
            Segment2 = (char)(byte)segment2;
            Segment3 = (char)(byte)segment3;
            Segment4 = (char)(byte)segment4;
            Segment5 = (char)(byte)segment5;
            Segment6 = (char)(byte)segment6;
            Segment7 = (char)(byte)segment7;
            EncodeContent();
        }

        #endregion

        #region properties

        public byte AllSegments { get; private set; }
        public char Segment1 { get; private set; }
        public char Segment2 { get; private set; }
        public char Segment3 { get; private set; }
        public char Segment4 { get; private set; }
        public char Segment5 { get; private set; }
        public char Segment6 { get; private set; }
        public char Segment7 { get; private set; }

        #endregion

        #region methods

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }
            // At least 8 bytes are needed; extra bytes are ignored.
            if (dataBytes.Length < 8)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            AllSegments = dataBytes[0];
            // Each byte widens to a char from 0 to 255 with no text decoding.
            Segment1 = (char)dataBytes[1];
            Segment2 = (char)dataBytes[2];
            Segment3 = (char)dataBytes[3];
            Segment4 = (char)dataBytes[4];
            Segment5 = (char)dataBytes[5];
            Segment6 = (char)dataBytes[6];
            Segment7 = (char)dataBytes[7];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            var result = new byte[] { AllSegments, (byte)Segment1, (byte)Segment2, (byte)Segment3, (byte)Segment4, (byte)Segment5, (byte)Segment6, (byte)Segment7 };

            return result;
        }

        #endregion
    }
}
