/*
 * Reply carrying archive records back to back: the latest (first) record, then the optional
 * further ones. Each record is its IInternalArchiveRecord encoding followed by one CRC byte
 * (1-Wire CRC-8 of the record), so a short record takes 58 bytes and a long one 106; the data
 * length tells which kind the reply holds. A 2-byte [0xEF, code] reply is an error.
 */
using System;
using AT.Protocols.Pt012018.Checksum;
using AT.Protocols.Pt012018.Data;

namespace AT.Protocols.Pt012018.Commands.Responses.Bases
{
    /// <summary>
    /// Reply classes choose the command code and the ReplyKind value, and this base decodes and
    /// encodes the record list. Every record in one reply is of the same kind, short or long.
    /// </summary>
    public abstract class ArchiveRecordReadBase : ResponseBase
    {
        /// <summary>
        /// Record sizes including the trailing CRC byte; OnDecode picks one from the payload
        /// length.
        /// </summary>
        private const int ShortLength = 58;
        private const int LongLength = 106;

        /// <summary>
        /// The fixed value the reply class passes (2 for the latest records, 9 for the selected ones).
        /// </summary>
        public int ReplyKind { get; }

        public IArchiveRecord LatestRecord { get; private set; }

        /// <summary>
        /// Starts as an empty array, so OnEncode can read its Length even when no optional records
        /// were set.
        /// </summary>
        public IArchiveRecord[] OptionalRecords { get; private set; } = new IArchiveRecord[0];

        protected ArchiveRecordReadBase(int replyKind, CommandCodes commandCode)
            : base(commandCode)
        {
            ReplyKind = replyKind;
        }

        protected ArchiveRecordReadBase(byte[] data, int replyKind, CommandCodes commandCode)
            : base(data, commandCode)
        {
            ReplyKind = replyKind;
        }

        protected ArchiveRecordReadBase(ErrorCodes errorCode, int replyKind, CommandCodes commandCode)
            : base(errorCode, commandCode)
        {
            ReplyKind = replyKind;
        }

        /// <summary>
        /// Typed overloads keep a reply to a single record kind; a null optional array becomes
        /// empty.
        /// </summary>
        protected ArchiveRecordReadBase(ShortArchiveRecord latestRecord, ShortArchiveRecord[] optionalRecords, int replyKind, CommandCodes commandCode)
            : this(latestRecord, Array.ConvertAll(optionalRecords ?? new ShortArchiveRecord[0], r => (IArchiveRecord)r), replyKind, commandCode)
        { }

        protected ArchiveRecordReadBase(LongArchiveRecord latestRecord, LongArchiveRecord[] optionalRecords, int replyKind, CommandCodes commandCode)
            : this(latestRecord, Array.ConvertAll(optionalRecords ?? new LongArchiveRecord[0], r => (IArchiveRecord)r), replyKind, commandCode)
        { }

        private ArchiveRecordReadBase(IArchiveRecord latestRecord, IArchiveRecord[] optionalRecords, int replyKind, CommandCodes commandCode)
            : base(commandCode)
        {
            ReplyKind = replyKind;
            LatestRecord = latestRecord;
            OptionalRecords = optionalRecords;
            // Encodes right away so the reply carries its bytes as soon as it is built.
            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            base.OnDecode(encodedData);
            // Lets base.OnDecode read the status first; a 2-byte payload with an error status is
            // an error reply and has no records.
            if (StatusCode != ErrorCodes.NoError && encodedData.Length == 2) return null;

            // Short is tried first, so 116 bytes give two 58-byte records and 212 bytes, since 212
            // % 58 is 38, give two 106-byte records; a length that divides by both, such as 3074,
            // is read as short records.
            int length = encodedData.Length % ShortLength == 0 ? ShortLength
                : encodedData.Length % LongLength == 0 ? LongLength : 0;
            // Zero passes the modulo test with a length of 58, so it is rejected here along with
            // lengths that fit neither size.
            if (length == 0 || encodedData.Length == 0) throw new ArgumentOutOfRangeException("encodedData");

            var records = new IArchiveRecord[encodedData.Length / length];
            for (int i = 0; i < records.Length; i++)
            {
                IInternalArchiveRecord record = length == ShortLength ? (IInternalArchiveRecord)new ShortArchiveRecord() : new LongArchiveRecord();
                record.Decode(encodedData, i * length);
                records[i] = record;
            }
            // The first record is the latest one; records 1 onward are copied into
            // OptionalRecords, which is empty when only one record was present.
            LatestRecord = records[0];
            OptionalRecords = new IArchiveRecord[records.Length - 1];
            Array.Copy(records, 1, OptionalRecords, 0, OptionalRecords.Length);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // An error status or a missing latest record falls back to base.OnEncode.
            if (StatusCode != ErrorCodes.NoError || LatestRecord == null) return base.OnEncode(value);

            var records = new IInternalArchiveRecord[OptionalRecords.Length + 1];
            records[0] = (IInternalArchiveRecord)LatestRecord;
            Array.Copy(OptionalRecords, 0, records, 1, OptionalRecords.Length);

            // The first record's size is used as the slot width for all records, which matches
            // because the typed constructors allow only one kind.
            int length = records[0].LengthWithCrc;
            var data = new byte[length * records.Length];
            var crc = new Crc1Wire();
            for (int i = 0; i < records.Length; i++)
            {
                records[i].Encode(data, i * length);
                // The last byte of each slot gets the 1-Wire CRC of the bytes before it: for
                // 58-byte slots, bytes 0–56 go into byte 57 and bytes 58–114 into byte 115.
                data[i * length + length - 1] = crc.CalculateCrc(data, i * length, length - 1);
            }
            return data;
        }
    }
}
