/*
 * Request with no payload; the byte-array constructor passes received bytes to CommandBase under
 * the same command code.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class AllThresholdEventRead : CommandBase
    {
        public AllThresholdEventRead() : base(CommandCodes.AllThresholdEventRead)
        {
        }

        public AllThresholdEventRead(byte[] data) : base(data, CommandCodes.AllThresholdEventRead)
        {
        }
    }
}
