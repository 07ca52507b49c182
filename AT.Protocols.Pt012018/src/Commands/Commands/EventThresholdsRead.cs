/*
 * The event thresholds read command has no payload fields; both constructors pass only the command
 * code and any encoded bytes to the base class.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class EventThresholdsRead : CommandBase
    {
        #region constructors

        public EventThresholdsRead()
            : base(CommandCodes.EventThresholdsRead)
        {
        }

        public EventThresholdsRead(byte[] data)
            : base(data, CommandCodes.EventThresholdsRead)
        {
        }

        #endregion
    }
}
