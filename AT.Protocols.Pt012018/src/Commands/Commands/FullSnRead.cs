
/*
 * Request with no payload fields; both constructors only forward the FullSnRead code to
 * CommandBase.
 */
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
