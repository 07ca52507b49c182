/*
 * Stores one too-low temperature-difference record and maps it to a 17-byte slice of a caller's
 * buffer. The timestamps sit at 0, 3 and 6, Count at 9, Duration at 11 and Volume at 13. Decode
 * and Encode share these offsets, so a record encoded at an index decodes back from that index.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    /// 0x49 - Too Low Temperature difference error 
    /// </summary>
    public struct TooLowTemperatureDifferenceEvent : IInternalEvent
    {
        /// <summary>
        /// this() zero-initializes the struct before its auto-property setters run; none of the
        /// values is range-checked.
        /// </summary>
        public TooLowTemperatureDifferenceEvent(DateTime firstOccurrence, DateTime lastOccurrenceBeginning,
                                    DateTime lastOccurrenceEnd, ushort count, ushort duration, uint volume)
            : this()
        {
            FirstOccurrence = firstOccurrence;
            LastOccurrenceBeginning = lastOccurrenceBeginning;
            LastOccurrenceEnd = lastOccurrenceEnd;
            Count = count;
            Duration = duration;
            Volume = volume;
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

        /// <summary>
        /// Volume whilst Too Low Temperature Difference Error event persisted
        /// </summary>
        public uint Volume { get; private set; }

        public EventFlags EventType
        {
            get { return EventFlags.TooLowTemperatureDifference; }
        }

        int IInternalEvent.Length
        {
            // 9 bytes of timestamps + 2 + 2 + 4 = 17, so at least 17 bytes must follow index.
            get { return 17; }
        }

        /// <summary>
        /// Reachable only via IInternalEvent; casting a struct local to it boxes a copy, and Decode
        /// fills that copy rather than the local.
        /// </summary>
        void IInternalEvent.Decode(Byte[] data, int index)
        {
            FirstOccurrence = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index, 3));
            LastOccurrenceBeginning = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index + 3, 3));
            LastOccurrenceEnd = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index + 6, 3));
            Count = BitConverterExtension.ToUInt16(data, true, index + 9);
            // Count and Duration are two-byte fields, so each holds at most 65535.
            Duration = BitConverterExtension.ToUInt16(data, true, index + 11);
            Volume = BitConverterExtension.ToUInt32(data, true, index + 13);
        }

        /// <summary>
        /// Mirrors Decode field by field; changing one offset without the other breaks the round
        /// trip.
        /// </summary>
        void IInternalEvent.Encode(Byte[] data, int index)
        {
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(FirstOccurrence), true, 3, data, index);
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceBeginning), true, 3, data, index + 3);
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceEnd), true, 3, data, index + 6);
            BitConverterExtension.GetBytes(Count, true, data, index + 9);
            BitConverterExtension.GetBytes(Duration, true, data, index + 11);
            BitConverterExtension.GetBytes(Volume, true, data, index + 13);
        }
    }
}
