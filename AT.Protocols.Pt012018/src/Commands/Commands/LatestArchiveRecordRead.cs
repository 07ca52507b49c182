/*
 * Handles the latest archive record read request, whose 2-byte payload is an ArchiveRecordTypes
 * code followed by a record count. Values given to the constructor are encoded straight away, and
 * decoded bytes fill the same two properties in the same order.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class LatestArchiveRecordRead : CommandBase
    {
        public LatestArchiveRecordRead() : base(CommandCodes.LatestArchiveRecordRead)
        { }

        public LatestArchiveRecordRead(byte[] data) : base(data, CommandCodes.LatestArchiveRecordRead)
        { }

        public LatestArchiveRecordRead(ArchiveRecordTypes type, byte recordCount) : base(CommandCodes.LatestArchiveRecordRead)
        {
            Type = type;
            RecordCount = recordCount;

            EncodeContent();
        }

        public ArchiveRecordTypes Type { get; private set; }
        public byte RecordCount { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Bytes after the second one are ignored, and neither byte is range-checked.
            if (dataBytes.Length < 2) throw new ArgumentOutOfRangeException("dataBytes");

            Type = (ArchiveRecordTypes)dataBytes[0];
            // The count is a single byte, so a request can name at most 255 records.
            RecordCount = dataBytes[1];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            return new[] { (byte)Type, RecordCount };
        }
    }
}
