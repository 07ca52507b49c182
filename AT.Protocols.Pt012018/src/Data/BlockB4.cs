/*
 * Immutable container describing four archive cycles, each with an end address and a record size.
 * It also holds a memory page size and an available page count shared by all cycles. The
 * constructor stores every value without checking or deriving anything.
 */
namespace AT.Protocols.Pt012018.Data
{
    public class BlockB4
    {
        public uint ArchiveEndAddressCycle1 { get; }
        public uint ArchiveEndAddressCycle2 { get; }
        public uint ArchiveEndAddressCycle3 { get; }
        public uint ArchiveEndAddressCycle4 { get; }
        public byte SizeOfRecordCycle1 { get; }
        public byte SizeOfRecordCycle2 { get; }
        public byte SizeOfRecordCycle3 { get; }
        public byte SizeOfRecordCycle4 { get; }
        public ushort MemoryPageSize { get; }
        public ushort AvailablePageCount { get; }

        /// <summary>
        /// Parameters are grouped by kind: the four uint end addresses come first, then the four
        /// byte record sizes, and last the two ushort page values. BlockB4ToWrite takes the first
        /// four in the same order.
        /// </summary>
        public BlockB4(
            uint archiveEndAddressCycle1,
            uint archiveEndAddressCycle2,
            uint archiveEndAddressCycle3,
            uint archiveEndAddressCycle4,
            byte sizeOfRecordCycle1,
            byte sizeOfRecordCycle2,
            byte sizeOfRecordCycle3,
            byte sizeOfRecordCycle4,
            ushort memoryPageSize,
            ushort availablePageCount)
        {
            ArchiveEndAddressCycle1 = archiveEndAddressCycle1;
            ArchiveEndAddressCycle2 = archiveEndAddressCycle2;
            ArchiveEndAddressCycle3 = archiveEndAddressCycle3;
            ArchiveEndAddressCycle4 = archiveEndAddressCycle4;
            SizeOfRecordCycle1 = sizeOfRecordCycle1;
            SizeOfRecordCycle2 = sizeOfRecordCycle2;
            SizeOfRecordCycle3 = sizeOfRecordCycle3;
            SizeOfRecordCycle4 = sizeOfRecordCycle4;
            MemoryPageSize = memoryPageSize;
            AvailablePageCount = availablePageCount;
        }
    }
}
