/*
 * Stores one processor-temperature-exceeded record, made of three timestamps plus a counter and a
 * duration, and maps it to a 13-byte slice of a caller's buffer. The layout matches the
 * minimum-flow record up to offset 13 but has no volume field.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    /// 0x4A - Processor temperature exceeded 
    /// </summary>
    public struct ProcessorTemperatureExceededEvent : IInternalEvent
    {
        /// <summary>
        /// this() zeroes the struct first so the auto-property setters may run; the values are
        /// stored as given.
        /// </summary>
        public ProcessorTemperatureExceededEvent(DateTime firstOccurrence, DateTime lastOccurrenceBeginning,
                                                 DateTime lastOccurrenceEnd, ushort count, ushort duration)
            : this()
        {
            FirstOccurrence = firstOccurrence;
            LastOccurrenceBeginning = lastOccurrenceBeginning;
            LastOccurrenceEnd = lastOccurrenceEnd;
            Count = count;
            Duration = duration;
        }

        public DateTime FirstOccurrence { get; private set; }

        public DateTime LastOccurrenceBeginning { get; private set; }

        public DateTime LastOccurrenceEnd { get; private set; }

        /// <summary>
        /// Limit Exceeding counter
        /// </summary>
        public ushort Count { get; private set; }

        /// <summary>
        /// Error duration in minutes
        /// </summary>
        public ushort Duration { get; private set; }

        public EventFlags EventType
        {
            get { return EventFlags.ProcessorTemperatureExceeded; }
        }

        int IInternalEvent.Length
        {
            // Three 3-byte timestamps (9) plus two 2-byte counters (4) give 13, which is where
            // Duration at index + 11 ends.
            get { return 13; }
        }

        /// <summary>
        /// Each field's offset is the previous one plus its width: 0, 3 and 6 for the timestamps, 9
        /// for Count and 11 for Duration. Encode must use the same offsets.
        /// </summary>
        void IInternalEvent.Decode(Byte[] data, int index)
        {
            FirstOccurrence = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index, 3));
            LastOccurrenceBeginning = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index + 3, 3));
            LastOccurrenceEnd = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index + 6, 3));
            Count = BitConverterExtension.ToUInt16(data, true, index + 9);
            Duration = BitConverterExtension.ToUInt16(data, true, index + 11);
        }

        /// <summary>
        /// Fills bytes index through index + 12 in field order, so the caller must size data for
        /// Length bytes from index.
        /// </summary>
        void IInternalEvent.Encode(Byte[] data, int index)
        {
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(FirstOccurrence), true, 3, data, index);
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceBeginning), true, 3, data, index + 3);
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceEnd), true, 3, data, index + 6);
            BitConverterExtension.GetBytes(Count, true, data, index + 9);
            BitConverterExtension.GetBytes(Duration, true, data, index + 11);
        }
    }
}
