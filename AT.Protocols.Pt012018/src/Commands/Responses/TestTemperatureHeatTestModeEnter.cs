/*
 * Reply to the TestTemperatureHeatTestModeEnter command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class TestTemperatureHeatTestModeEnter : ResponseBase
    {
        public TestTemperatureHeatTestModeEnter() : base(CommandCodes.TestTemperatureHeatTestModeEnter) { }

        public TestTemperatureHeatTestModeEnter(byte[] data) : base(data, CommandCodes.TestTemperatureHeatTestModeEnter) { }

        public TestTemperatureHeatTestModeEnter(ErrorCodes errorCode) : base(errorCode, CommandCodes.TestTemperatureHeatTestModeEnter) { }
    }
}
