/*
 * Request without payload fields of its own; the byte-array constructor hands received bytes to
 * CommandBase under the FactoryParameterRead code.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class FactoryParameterRead : CommandBase
    {
        #region constructors

        public FactoryParameterRead()
            : base(CommandCodes.FactoryParameterRead)
        {
        }

        public FactoryParameterRead(byte[] data)
            : base(data, CommandCodes.FactoryParameterRead)
        {
        }

        #endregion
    }
}
