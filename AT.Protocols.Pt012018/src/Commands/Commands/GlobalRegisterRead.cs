/*
 * Request without payload fields of its own; the parameterless constructor builds it, and the
 * other passes received bytes to CommandBase with the GlobalRegisterRead code.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Read global register (CMD: 88H RSP: 08H).
    /// </summary>
    public class GlobalRegisterRead : CommandBase
    {
        #region constructors

        public GlobalRegisterRead()
            : base(CommandCodes.GlobalRegisterRead)
        {
        }

        public GlobalRegisterRead(byte[] data)
            : base(data, CommandCodes.GlobalRegisterRead)
        {
        }

        #endregion
    }

}
