/*
 * Reply to the heat test mode command with no body of its own. Each constructor only forwards the
 * command code, raw bytes or an error code to the base class.
 */
using AT.Protocols.Pt012018.Enums;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class HeatTestModeEnter : ResponseBase
    {
        public HeatTestModeEnter()
            :base(CommandCodes.HeatTestModeEnter)
        { }

        public HeatTestModeEnter(byte[] encodedData)
            :base(encodedData, CommandCodes.HeatTestModeEnter)
        { }

        public HeatTestModeEnter(ErrorCodes errorCode)
            :base(errorCode, CommandCodes.HeatTestModeEnter)
        { }
    }
}
