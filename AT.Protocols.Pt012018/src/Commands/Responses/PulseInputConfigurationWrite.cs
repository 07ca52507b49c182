/*
 * Reply to the PulseInputConfigurationWrite command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class PulseInputConfigurationWrite : ResponseBase
    {
        public PulseInputConfigurationWrite() : base(CommandCodes.PulseInputConfigurationWrite) { }

        public PulseInputConfigurationWrite(byte[] data) : base(data, CommandCodes.PulseInputConfigurationWrite) { }

        public PulseInputConfigurationWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.PulseInputConfigurationWrite) { }
    }
}
