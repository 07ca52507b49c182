/*
 * Request without payload fields of its own; the parameterless constructor builds it, the other
 * hands received bytes to CommandBase with DiagnosticDataRead.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class DiagnosticDataRead : CommandBase
    {
        #region constructors

        public DiagnosticDataRead()
            : base(CommandCodes.DiagnosticDataRead)
        {
        }

        public DiagnosticDataRead(byte[] data)
            : base(data, CommandCodes.DiagnosticDataRead)
        { }

        #endregion
    }
}
