/*
 * Reply holding the latest archive record plus optional further records, in either short or long
 * record form. All layout and parsing live in ArchiveRecordReadBase. Every constructor passes it
 * the fixed value 2 along with the command code.
 */
using AT.Protocols.Pt012018.Commands.Responses.Bases;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class LatestArchiveRecordRead : ArchiveRecordReadBase
    {
        public LatestArchiveRecordRead()
            : base(2, CommandCodes.LatestArchiveRecordRead)
        { }

        public LatestArchiveRecordRead(byte[] data)
            : base(data, 2, CommandCodes.LatestArchiveRecordRead)
        { }

        public LatestArchiveRecordRead(ErrorCodes errorCode)
            : base(errorCode, 2, CommandCodes.LatestArchiveRecordRead)
        { }

        public LatestArchiveRecordRead(ShortArchiveRecord latestRecord, ShortArchiveRecord[] optionalRecords)
            : base(latestRecord, optionalRecords, 2, CommandCodes.LatestArchiveRecordRead)
        { }

        /// <summary>
        /// This overload matches the short-record one, so the record type a caller passes selects
        /// the long layout.
        /// </summary>
        public LatestArchiveRecordRead(LongArchiveRecord latestRecord, LongArchiveRecord[] optionalRecords)
            : base(latestRecord, optionalRecords, 2, CommandCodes.LatestArchiveRecordRead)
        { }
    }
}
