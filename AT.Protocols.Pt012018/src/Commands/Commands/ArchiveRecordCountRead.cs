/*
 * Defines the archive record count read command. It has no payload fields and only supplies its
 * command code, and any received bytes, to CommandBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ArchiveRecordCountRead : CommandBase
    {
        public ArchiveRecordCountRead() : base(CommandCodes.ArchiveRecordCountRead)
        {
        }

        public ArchiveRecordCountRead(byte[] data) : base(data, CommandCodes.ArchiveRecordCountRead)
        {
        }
    }
}
