/*
 * Declares the LastArchivLastRead command, which binds its command code and has no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class LastArchivLastRead : CommandBase
    {
        public LastArchivLastRead() : base(CommandCodes.LastArchivLastRead)
        { }

        public LastArchivLastRead(byte[] data) : base(data, CommandCodes.LastArchivLastRead)
        { }
    }
}
