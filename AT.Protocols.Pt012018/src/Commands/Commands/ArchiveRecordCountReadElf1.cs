/*
 * This command is marked Obsolete and carries no fields of its own. Both constructors pass its
 * command code, with any received bytes, to CommandBase.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class ArchiveRecordCountReadElf1 : CommandBase
    {
        public ArchiveRecordCountReadElf1() : base(CommandCodes.ArchiveRecordCountReadElf1)
        {
        }

        public ArchiveRecordCountReadElf1(byte[] encodedData) : base(encodedData, CommandCodes.ArchiveRecordCountReadElf1)
        {
        }
    }
}
