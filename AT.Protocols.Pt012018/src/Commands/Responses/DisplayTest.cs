/*
 * Acknowledgement of the display test command. It carries no values, so the base class handles
 * status decoding and error replies.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DisplayTest : ResponseBase
    {
        public DisplayTest()
            : base(CommandCodes.DisplayTest)
        {
        }

        public DisplayTest(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DisplayTest)
        {
        }

        public DisplayTest(Byte[] data)
            : base(data, CommandCodes.DisplayTest)
        {
        }
    }
}
