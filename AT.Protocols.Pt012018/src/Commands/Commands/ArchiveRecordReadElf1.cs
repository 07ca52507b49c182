/*
 * This command is marked Obsolete, and its payload is two bytes: an Elf1ArchiveRecordTypes value
 * followed by an ArchiveCommands value. The two-argument constructor stores both and calls
 * EncodeContent, and OnDecode restores them from received bytes in the same order.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class ArchiveRecordReadElf1 : CommandBase
    {
        public Elf1ArchiveRecordTypes Elf1ArchiveRecordType { get; private set; }

        public ArchiveCommands Command { get; private set; }

        #region Constructors

        public ArchiveRecordReadElf1() : base(CommandCodes.ArchiveRecordReadElf1)
        {
        }

        public ArchiveRecordReadElf1(byte[] encodedData) : base(encodedData, CommandCodes.ArchiveRecordReadElf1)
        {
        }

        public ArchiveRecordReadElf1(Elf1ArchiveRecordTypes elf1ArchiveRecordType, ArchiveCommands command) : base(CommandCodes.ArchiveRecordReadElf1)
        {
            Elf1ArchiveRecordType = elf1ArchiveRecordType;
            Command = command;

            EncodeContent();
        }

        #endregion


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length < 2) throw new ArgumentOutOfRangeException("encodedData");

            // Casting a byte to an enum does not check that the value is a defined member, so any
            // byte from 0 to 255 is taken. Bytes after the second are ignored.
            Elf1ArchiveRecordType = (Elf1ArchiveRecordTypes)encodedData[0];
            Command = (ArchiveCommands)encodedData[1];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // The record type always goes first and the command second, matching the order
            // OnDecode reads.
            return new[] { (byte)Elf1ArchiveRecordType, (byte)Command };
        }
    }
}
