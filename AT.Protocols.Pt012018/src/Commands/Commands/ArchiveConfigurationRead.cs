/*
 * Defines the archive configuration read command, which has no fields of its own. Both
 * constructors only pass its command code, plus any received bytes, to CommandBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ArchiveConfigurationRead : CommandBase
    {
        public ArchiveConfigurationRead() : base(CommandCodes.ArchiveConfigurationRead)
        {
        }

        public ArchiveConfigurationRead(byte[] data) : base(data, CommandCodes.ArchiveConfigurationRead)
        {
        }
    }
}
