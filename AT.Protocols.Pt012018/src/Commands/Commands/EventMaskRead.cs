/*
 * Request without payload fields of its own; one constructor builds it empty, and the other passes
 * received bytes to CommandBase under the EventMaskRead code.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Utils.Conversions;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Read event mask (CMD: 86H RSP: 06H).
    /// </summary>
    public class EventMaskRead : CommandBase
    {
        #region constructors

        public EventMaskRead()
            : base(CommandCodes.EventMaskRead)
        {
        }

        public EventMaskRead(byte[] data)
            : base(data, CommandCodes.EventMaskRead)
        {
        }

        #endregion
    }
}
