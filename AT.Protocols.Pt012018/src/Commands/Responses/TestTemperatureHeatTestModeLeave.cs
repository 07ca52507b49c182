/*
 * Reply to the TestTemperatureHeatTestModeLeave command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class TestTemperatureHeatTestModeLeave : ResponseBase
    {
        public TestTemperatureHeatTestModeLeave() : base(CommandCodes.TestTemperatureHeatTestModeLeave) { }

        public TestTemperatureHeatTestModeLeave(byte[] data) : base(data, CommandCodes.TestTemperatureHeatTestModeLeave) { }

        public TestTemperatureHeatTestModeLeave(ErrorCodes errorCode) : base(errorCode, CommandCodes.TestTemperatureHeatTestModeLeave) { }
    }
}
