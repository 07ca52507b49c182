/*
 * Reply to entering heat test mode with one-second integration. It adds no fields or decoding, so
 * its three constructors only forward the command code, raw bytes or an error code to the base.
 */
using AT.Protocols.Pt012018.Enums;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class HeatTestModeEnterWithOneSecIntegration : ResponseBase
    {
        public HeatTestModeEnterWithOneSecIntegration()
            :base(CommandCodes.HeatTestModeEnterWithOneSecIntegration)
        { }

        public HeatTestModeEnterWithOneSecIntegration(byte[] data)
            :base(data, CommandCodes.HeatTestModeEnterWithOneSecIntegration)
        { }

        public HeatTestModeEnterWithOneSecIntegration(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.HeatTestModeEnterWithOneSecIntegration)
        { }
    }
}
