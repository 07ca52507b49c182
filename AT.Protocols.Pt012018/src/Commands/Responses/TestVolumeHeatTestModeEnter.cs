/*
 * Reply to the TestVolumeHeatTestModeEnter command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class TestVolumeHeatTestModeEnter : ResponseBase
    {
        public TestVolumeHeatTestModeEnter() : base(CommandCodes.TestVolumeHeatTestModeEnter) { }

        public TestVolumeHeatTestModeEnter(byte[] data) : base(data, CommandCodes.TestVolumeHeatTestModeEnter) { }

        public TestVolumeHeatTestModeEnter(ErrorCodes errorCode) : base(errorCode, CommandCodes.TestVolumeHeatTestModeEnter) { }
    }
}
