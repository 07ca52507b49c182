using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    ///     Represents a <see cref="EventFlags.FlowMeterDamaged" /> event.
    /// </summary>
    public struct FlowMeterDamagedEvent : IInternalEvent
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FlowMeterDamagedEvent" /> struct.
        /// </summary>
        /// <param name="firstOccurrence">
        ///     Specifies the date and time of the first occurrence of the event.
        /// </param>
        /// <param name="lastOccurrenceBeginning">
        ///     Specifies the date and time of the last occurrence of the event.
        /// </param>
        /// <param name="lastOccurrenceEnd">
        ///     Specifies the date and time of the end of the last occurrence of the event.
        /// </param>
        /// <param name="count">
        ///     Specifies the number of occurrences of the event.
        /// </param>
        /// <param name="duration">
        ///     Specifies the duration of the event in 2 minutes units.
        /// </param>
        public FlowMeterDamagedEvent(
            DateTime firstOccurrence,
            DateTime lastOccurrenceBeginning,
            DateTime lastOccurrenceEnd,
            ushort count,
            ushort duration)
        {
            FirstOccurrence = firstOccurrence;
            LastOccurrenceBeginning = lastOccurrenceBeginning;
            LastOccurrenceEnd = lastOccurrenceEnd;
            Count = count;
            Duration = duration;
        }

        /// <summary>
        ///     Gets the date and time of the first occurrence of the event.
        /// </summary>
        public DateTime FirstOccurrence { get; private set; }

        /// <summary>
        ///     Gets the date and time of the last occurrence of the event.
        /// </summary>
        public DateTime LastOccurrenceBeginning { get; private set; }

        /// <summary>
        ///     Gets the date and time of the end of the last occurrence of the event.
        /// </summary>
        public DateTime LastOccurrenceEnd { get; private set; }

        /// <summary>
        ///     Gets the number of occurrences of the event.
        /// </summary>
        public ushort Count { get; private set; }

        /// <summary>
        ///     Gets the duration of the event in 2 minutes units.
        /// </summary>
        public ushort Duration { get; private set; }

        /// <summary>
        ///     Gets <see cref="EventFlags.FlowMeterDamaged" />.
        /// </summary>
        public EventFlags EventType => EventFlags.FlowMeterDamaged;

        int IInternalEvent.Length => 13;

        void IInternalEvent.Decode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            FirstOccurrence = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index, 3));

            // 24 bit; 3..5 bytes
            LastOccurrenceBeginning = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index + 3, 3));

            // 24 bit; 6..8 bytes
            LastOccurrenceEnd = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index + 6, 3));

            // 16 bit; 9..10 bytes
            Count = data.ToUInt16(true, index + 9);

            // 16 bit; 11..12 bytes
            Duration = data.ToUInt16(true, index + 11);
        }

        void IInternalEvent.Encode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            Timestamp2000.GetTwoMinuteTimestamp(FirstOccurrence).GetBytes(true, 3, data, index);

            // 24 bit; 3..5 bytes
            Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceBeginning).GetBytes(true, 3, data, index + 3);

            // 24 bit; 6..8 bytes
            Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceEnd).GetBytes(true, 3, data, index + 6);

            // 16 bit; 9..10 bytes
            Count.GetBytes(true, data, index + 9);

            // 16 bit; 11..12 bytes
            Duration.GetBytes(true, data, index + 11);
        }
    }
}
