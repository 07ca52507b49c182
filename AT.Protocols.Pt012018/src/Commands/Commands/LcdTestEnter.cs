/*
 * Request that puts the display into a test mode; its payload is a single byte holding the chosen
 * LcdTestOptions value, written by OnEncode and read back by OnDecode.
 */
using AT.Protocols.Pt012018.Enums;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class LcdTestEnter : CommandBase
    {
        public LcdTestEnter()
            : base(CommandCodes.LcdTestEnter)
        { }

        public LcdTestEnter(byte[] encodedData)
            : base(encodedData, CommandCodes.LcdTestEnter)
        { }

        public LcdTestEnter(LcdTestOptions option) : base(CommandCodes.LcdTestEnter)
        {
            Option = option;
            EncodeContent();
        }

        public LcdTestOptions Option { get; private set; }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }
            if (encodedData.Length == 0)
            {
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Only the first byte counts; the cast does not check that the byte is a defined
            // LcdTestOptions value.
            Option = (LcdTestOptions)encodedData[0];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Always exactly one byte, the same single byte that OnDecode reads.
            return new byte[] { (byte)Option };
        }
    }
}
