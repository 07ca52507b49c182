/*
 * Obsolete codes for requesting the record count and the last three records.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Obsolete]
    public enum ArchiveCommands
    {
        RecordCountAndLastRecordId = 0x00,
        LastRecord = 0x01,
        LastButOneRecord = 0x02,
        LastButTwoRecord = 0x03
    }
}
