using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    ///     Represents a <see cref="EventFlags.LowBatteryVoltage" /> event.
    /// </summary>
    public struct LowBatteryVoltageEvent : IInternalEvent
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="LowBatteryVoltageEvent" /> struct.
        /// </summary>
        /// <param name="firstOccurrence">
        ///     Specifies the date and time of the first occurrence of the event.
        /// </param>
        /// <param name="lastOccurrenceBeginning">
        ///     Specifies the date and time of the last occurrence of the event.
        /// </param>
        /// <param name="duration">
        ///     Specifies the duration of the event in 2 minutes units.
        /// </param>
        public LowBatteryVoltageEvent(DateTime firstOccurrence, DateTime lastOccurrenceBeginning, ushort duration)
        {
            FirstOccurrence = firstOccurrence;
            LastOccurrenceBeginning = lastOccurrenceBeginning;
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
        ///     Gets the duration of the event in 2 minutes units.
        /// </summary>
        public ushort Duration { get; private set; }

        /// <summary>
        ///     Gets <see cref="EventFlags.LowBatteryVoltage" />.
        /// </summary>
        public EventFlags EventType => EventFlags.LowBatteryVoltage;

        int IInternalEvent.Length => 8;

        void IInternalEvent.Decode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            FirstOccurrence = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index, 3));

            // 24 bit; 3..5 bytes
            LastOccurrenceBeginning = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index + 3, 3));

            // 16 bit; 6..7 bytes
            Duration = data.ToUInt16(true, index + 6);
        }

        void IInternalEvent.Encode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            Timestamp2000.GetTwoMinuteTimestamp(FirstOccurrence).GetBytes(true, 3, data, index);

            // 24 bit; 3..5 bytes
            Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceBeginning).GetBytes(true, 3, data, index + 3);

            // 16 bit; 6..7 bytes
            Duration.GetBytes(true, data, index + 6);
        }
    }
}
