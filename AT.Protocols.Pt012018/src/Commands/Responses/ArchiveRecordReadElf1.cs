/*
 * Binds ArchiveRecordReadElf1Base to the CommandCodes.ArchiveRecordReadSinceLastElf1 code. Each
 * constructor forwards its input unchanged to the base together with that code: nothing, raw
 * bytes, one archive record, a record count with the last record id, or an error status. All
 * encoding and decoding lives in the base.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands.Responses.Bases;
using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class ArchiveRecordReadElf1: ArchiveRecordReadElf1Base {
        public ArchiveRecordReadElf1()
            : base(CommandCodes.ArchiveRecordReadSinceLastElf1) {
        }

        public ArchiveRecordReadElf1(byte[] encodedData)
            : base(encodedData, CommandCodes.ArchiveRecordReadSinceLastElf1) {
        }

        public ArchiveRecordReadElf1(IElf1ArchiveRecord archiveRecord)
            : base(archiveRecord, CommandCodes.ArchiveRecordReadSinceLastElf1) {
        }

        public ArchiveRecordReadElf1(UInt16 recordCount, UInt32 lastRecordId)
            : base(recordCount, lastRecordId, CommandCodes.ArchiveRecordReadSinceLastElf1) {
        }

        public ArchiveRecordReadElf1(ErrorCodes statusCode)
            : base(statusCode, CommandCodes.ArchiveRecordReadSinceLastElf1) {
        }} 
}
