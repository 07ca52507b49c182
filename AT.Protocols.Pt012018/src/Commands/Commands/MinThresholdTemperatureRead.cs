/*
 * Declares the minimum threshold temperature read command, which carries its command code and no
 * payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class MinThresholdTemperatureRead : CommandBase
    {
        public MinThresholdTemperatureRead()
            : base(CommandCodes.MinThresholdTemperatureRead)
        {
        }

        public MinThresholdTemperatureRead(byte[] encodedData)
            : base(encodedData, CommandCodes.MinThresholdTemperatureRead)
        {
        }
    }
}
