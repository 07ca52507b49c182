/*
 * The event read command has no payload fields and is built either empty or from encoded bytes
 * handed to the base class.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class EventRead : CommandBase
    {
        #region constructors

        public EventRead()
            : base(CommandCodes.EventRead)
        {
        }

        public EventRead(byte[] data)
            : base(data, CommandCodes.EventRead)
        {
        }

        #endregion
    }
}
