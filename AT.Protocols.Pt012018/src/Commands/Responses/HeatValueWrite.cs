/*
 * Status-only reply to the heat value write command, marked Obsolete so callers are warned. Its
 * constructors only forward to the base class.
 */
using AT.Protocols.Pt012018.Enums;
using System;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class HeatValueWrite : ResponseBase
    {
        public HeatValueWrite()
            : base(CommandCodes.HeatValueWrite)
        { }

        public HeatValueWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.HeatValueWrite)
        { }

        public HeatValueWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.HeatValueWrite)
        { }
    }
}
