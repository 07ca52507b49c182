/*
 * Declares the normalization regulation mode command, which carries its command code and defines
 * no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class NormalizationRegulationMode : CommandBase
    {
        public NormalizationRegulationMode()
            : base(CommandCodes.NormalizationRegulationMode)
        {
        }

        public NormalizationRegulationMode(byte[] encodedData)
            : base(encodedData, CommandCodes.NormalizationRegulationMode)
        {
        }
    }
}
