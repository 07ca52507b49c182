/*
 * Declares the metrologic parameters read command, which holds only its command code and defines
 * no payload fields.
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class MetrologicParametersRead : CommandBase
    {
        public MetrologicParametersRead() : base(CommandCodes.MetrologicParametersRead)
        { }

        public MetrologicParametersRead(byte[] data) : base(data, CommandCodes.MetrologicParametersRead)
        { }
    }
}
