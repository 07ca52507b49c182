using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    ///     Represents a <see cref="EventFlags.FlashCrcError" /> event.
    /// </summary>
    public struct FlashCrcErrorEvent : IInternalEvent
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FlashCrcErrorEvent" /> struct.
        /// </summary>
        /// <param name="firstOccurrence">
        ///     Specifies the date and time of the first occurrence of the event.
        /// </param>
        /// <param name="lastOccurrence">
        ///     Specifies the date and time of the end of the last occurrence of the event.
        /// </param>
        /// <param name="count">
        ///     Specifies the number of occurrences of the event.
        /// </param>
        public FlashCrcErrorEvent(DateTime firstOccurrence, DateTime lastOccurrence, ushort count)
        {
            FirstOccurrence = firstOccurrence;
            LastOccurrence = lastOccurrence;
            Count = count;
        }

        /// <summary>
        ///     Gets the date and time of the first occurrence of the event.
        /// </summary>
        public DateTime FirstOccurrence { get; private set; }

        /// <summary>
        ///     Gets the date and time of the end of the last occurrence of the event.
        /// </summary>
        public DateTime LastOccurrence { get; private set; }

        /// <summary>
        ///     Gets the count.
        /// </summary>
        public ushort Count { get; private set; }

        /// <summary>
        ///     Gets <see cref="EventFlags.FlashCrcError" />.
        /// </summary>
        public EventFlags EventType => EventFlags.FlashCrcError;

        int IInternalEvent.Length => 8;

        void IInternalEvent.Decode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            FirstOccurrence = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index, 3));

            // 24 bit; 3..5 bytes
            LastOccurrence = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index + 3, 3));

            // 16 bit; 6..7 bytes
            Count = data.ToUInt16(true, index + 6);
        }

        void IInternalEvent.Encode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            Timestamp2000.GetTwoMinuteTimestamp(FirstOccurrence).GetBytes(true, 3, data, index);

            // 24 bit; 3..5 bytes
            Timestamp2000.GetTwoMinuteTimestamp(LastOccurrence).GetBytes(true, 3, data, index + 3);

            // 16 bit; 6..7 bytes
            Count.GetBytes(true, data, index + 6);
        }
    }
}
