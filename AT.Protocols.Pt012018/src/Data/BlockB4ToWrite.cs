/*
 * Carries only the four archive end addresses of BlockB4, without record sizes or page data. The
 * constructor takes them in cycle order 1 to 4 and stores them unchanged, and the properties
 * cannot change afterwards.
 */
namespace AT.Protocols.Pt012018.Data
{
    public class BlockB4ToWrite
    {
        public BlockB4ToWrite(
            uint archiveEndAddressCycle1, 
            uint archiveEndAddressCycle2, 
            uint archiveEndAddressCycle3, 
            uint archiveEndAddressCycle4)
        {
            ArchiveEndAddressCycle1 = archiveEndAddressCycle1;
            ArchiveEndAddressCycle2 = archiveEndAddressCycle2;
            ArchiveEndAddressCycle3 = archiveEndAddressCycle3;
            ArchiveEndAddressCycle4 = archiveEndAddressCycle4;
        }

        public uint ArchiveEndAddressCycle1 { get; }
        public uint ArchiveEndAddressCycle2 { get; }
        public uint ArchiveEndAddressCycle3 { get; }
        public uint ArchiveEndAddressCycle4 { get; }
    }
}
