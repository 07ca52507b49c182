/*
 * Read request for critical event thresholds with no payload; it keeps CommandBase's null decode
 * and empty encode.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class CriticalEventThresholdRead: CommandBase
    {
        public CriticalEventThresholdRead(): base(CommandCodes.CriticalEventThresholdRead)
        {
        }

        public CriticalEventThresholdRead(byte[] encodedData): base(encodedData, CommandCodes.CriticalEventThresholdRead)
        {
        }
    }
}
