/*
 * Response to the LCD test entry request; it adds no content of its own, so each constructor only
 * passes its data, error code and command code to ResponseBase.
 */
using AT.Protocols.Pt012018.Enums;
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class LcdTestEnter : ResponseBase
    {
        public LcdTestEnter()
            : base(CommandCodes.LcdTestEnter)
        { }

        public LcdTestEnter(byte[] encodedData)
            : base(encodedData, CommandCodes.LcdTestEnter)
        { }

        public LcdTestEnter(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.LcdTestEnter)
        { }
    }
}
