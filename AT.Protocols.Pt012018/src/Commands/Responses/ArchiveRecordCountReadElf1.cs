/*
 * Carries, in an obsolete message, the record counts of four cycle archives and the error archive
 * as five two-byte values in a ten-byte payload. Values passed to the constructor are stored and
 * encoded at once. OnDecode reads the five counts back or, with a shorter payload, lets the base
 * decoder decide whether it is a status-only error reply. OnEncode writes the counts only while
 * StatusCode is OK.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    /// <summary>
    /// Количество записей в архиве.
    /// </summary>
    [Obsolete]
    public class ArchiveRecordCountReadElf1:ResponseBase {
        /// <summary>
        /// Количество записей в архиве первого цикла.
        /// </summary>
        public ushort Cycle1ArchiveRecordCount { get; private set; }

        /// <summary>
        /// Количество записей в архиве второго цикла.
        /// </summary>
        public ushort Cycle2ArchiveRecordCount { get; private set; }

        /// <summary>
        /// Количество записей в архиве третьего цикла.
        /// </summary>
        public ushort Cycle3ArchiveRecordCount { get; private set; }

        /// <summary>
        /// Количество записей в архиве четвертого цикла.
        /// </summary>
        public ushort Cycle4ArchiveRecordCount { get; private set; }

        /// <summary>
        /// Количество записей в архиве ошибок.
        /// </summary>
        public ushort ErrorArchiveRecordCount { get; private set; }

        /// <summary>
        /// Binds only the command code; no count is assigned here.
        /// </summary>
        public ArchiveRecordCountReadElf1()
            : base(CommandCodes.ArchiveRecordCountReadElf1) {
        }

        public ArchiveRecordCountReadElf1(byte[] encodedData)
            : base(encodedData, CommandCodes.ArchiveRecordCountReadElf1) {
        }

        public ArchiveRecordCountReadElf1(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ArchiveRecordCountReadElf1) {
        }

        /// <summary>
        /// Takes the counts in the same order as their wire offsets: cycle 1 to 4, then the error
        /// archive.
        /// </summary>
        public ArchiveRecordCountReadElf1(
            UInt16 cycle1ArchiveRecordCount,
            UInt16 cycle2ArchiveRecordCount,
            UInt16 cycle3ArchiveRecordCount,
            UInt16 cycle4ArchiveRecordCount,
            UInt16 errorArchiveRecordCount)
            : base(CommandCodes.ArchiveRecordCountReadElf1) {
            
            Cycle1ArchiveRecordCount = cycle1ArchiveRecordCount;
            Cycle2ArchiveRecordCount = cycle2ArchiveRecordCount;
            Cycle3ArchiveRecordCount = cycle3ArchiveRecordCount;
            Cycle4ArchiveRecordCount = cycle4ArchiveRecordCount;
            ErrorArchiveRecordCount = errorArchiveRecordCount;

            // Called after all five counts are assigned, so the encoded payload carries them.
            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData) {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Under ten bytes the base decoder runs; a non-OK StatusCode returns null with the
            // counts unset, while an OK one means the payload is truncated and throws.
            if (encodedData.Length < 10) {
                base.OnDecode(encodedData);
                if (StatusCode != ErrorCodes.OK) return null;
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Two bytes per count at the even offsets 0, 2, 4, 6 and 8, so the error archive count
            // occupies bytes 8 and 9.
            Cycle1ArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 0);
            Cycle2ArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 2);
            Cycle3ArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 4);
            Cycle4ArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 6);
            ErrorArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 8);
            return null;
        }

        protected override byte[] OnEncode(object value) {
            // Error replies leave out the count layout and encode through the base instead.
            if (StatusCode != ErrorCodes.OK) return base.OnEncode(value);

            // Ten bytes, the same length OnDecode requires, so encode and decode round-trip.
            var buffer = new byte[10];
            BitConverterExtension.GetBytes(Cycle1ArchiveRecordCount, true, buffer, 0);
            BitConverterExtension.GetBytes(Cycle2ArchiveRecordCount, true, buffer, 2);
            BitConverterExtension.GetBytes(Cycle3ArchiveRecordCount, true, buffer, 4);
            BitConverterExtension.GetBytes(Cycle4ArchiveRecordCount, true, buffer, 6);
            BitConverterExtension.GetBytes(ErrorArchiveRecordCount, true, buffer, 8);
            return buffer;
        }
    }
}
