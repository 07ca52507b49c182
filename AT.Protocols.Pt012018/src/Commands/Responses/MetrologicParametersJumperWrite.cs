/*
 * Reply to the metrologic parameters jumper write command, which carries nothing but a status. Its
 * three constructors only pass the command code, raw data or an error code to the base class.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class MetrologicParametersJumperWrite : ResponseBase
    {
        public MetrologicParametersJumperWrite()
            : base(CommandCodes.MetrologicParametersJumperWrite)
        {
        }

        public MetrologicParametersJumperWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.MetrologicParametersJumperWrite)
        {
        }

        public MetrologicParametersJumperWrite(byte[] data)
            : base(data, CommandCodes.MetrologicParametersJumperWrite)
        {
        }
    }
}
