using AT.Protocols.Pt012018.Commands.Addresses;
using AT.Protocols.Pt012018.Commands.Bases;
using AT.Protocols.Pt012018.Commands.Bases;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class FullSnRead : CommandBase
    {
        public FullSnRead()
            : base(CommandCodes.FullSnRead)
        { }

        public FullSnRead(byte[] encodedData)
            : base(encodedData, CommandCodes.FullSnRead)
        { }
    }
}
