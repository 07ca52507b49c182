/*
 * Acknowledgement of the apparatus date and time write. It has no payload of its own, so decoding
 * and encoding fall entirely to the base class.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DateTimeWrite : ResponseBase
    {
        #region Constructors

        public DateTimeWrite()
            : base(CommandCodes.ApparatusDateTimeWrite)
        {
        }

        public DateTimeWrite(Byte[] data)
            : base(data, CommandCodes.ApparatusDateTimeWrite)
        {
        }

        public DateTimeWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ApparatusDateTimeWrite)
        {
        }

        #endregion
    }
}
