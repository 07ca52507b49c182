/*
 * Status-only reply to the M-Bus parameter write command. The constructors forward the command
 * code, raw data or an error code to the base class.
 */
using AT.Protocols.Pt012018.Enums;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class MbusParametersWrite : ResponseBase
    {
        public MbusParametersWrite()
            :base(CommandCodes.MbusParametersWrite)
        { }

        public MbusParametersWrite(byte[] data)
            : base(data, CommandCodes.MbusParametersWrite)
        { }

        public MbusParametersWrite(ErrorCodes errorCode)
            :base(errorCode, CommandCodes.MbusParametersWrite)
        { }
    }
}
