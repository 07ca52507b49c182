/*
 * Acknowledgement under CommandCodes.DateTimeWrite with no payload of its own. Status decoding and
 * error replies are handled entirely by the base class.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class DateTimeWriteElf1 : ResponseBase
    {
        #region Constructors

        public DateTimeWriteElf1()
            : base(CommandCodes.DateTimeWrite)
        {
        }

        public DateTimeWriteElf1(Byte[] encodedData)
            : base(encodedData, CommandCodes.DateTimeWrite)
        {
        }

        public DateTimeWriteElf1(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DateTimeWrite)
        {
        }

        #endregion
    }
}
