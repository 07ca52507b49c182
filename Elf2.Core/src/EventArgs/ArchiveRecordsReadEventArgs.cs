/*
 * Delivers archive records from a read request as one first record plus an array of further
 * records, alongside the error code and exception handed to the base response type.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;

namespace Elf2.Core.EventArgs
{
    public class ArchiveRecordsReadEventArgs: ResponseEventArgs
    {
        public IArchiveRecord FirstArchiveRecord { get; }

        public IArchiveRecord[] OptionalArchiveRecords { get; }

        internal ArchiveRecordsReadEventArgs(IArchiveRecord firstArchiveRecord, IArchiveRecord[] optionalArchiveRecords, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            FirstArchiveRecord = firstArchiveRecord;
            OptionalArchiveRecords = optionalArchiveRecords;
        }
    }
}
