/*
 * Reply to the NormalizationRegulationMode command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class NormalizationRegulationMode : ResponseBase
    {
        public NormalizationRegulationMode() : base(CommandCodes.NormalizationRegulationMode) { }

        public NormalizationRegulationMode(byte[] data) : base(data, CommandCodes.NormalizationRegulationMode) { }

        public NormalizationRegulationMode(ErrorCodes errorCode) : base(errorCode, CommandCodes.NormalizationRegulationMode) { }
    }
}
