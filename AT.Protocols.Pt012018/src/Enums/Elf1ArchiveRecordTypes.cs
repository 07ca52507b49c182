/*
 * Obsolete codes starting at one: four cycle archives (1 to 4) and an error archive (5).
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Obsolete]
    public enum Elf1ArchiveRecordTypes
    {
        Cycle1Archive = 1,
        Cycle2Archive = 2,
        Cycle3Archive = 3,
        Cycle4Archive = 4,
        ErrorArchive = 5
    }
}
