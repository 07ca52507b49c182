using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    ///     Represents a <see cref="EventFlags.CrcError" /> event.
    /// </summary>
    public struct CrcErrorEvent : IInternalEvent
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="CrcErrorEvent" /> struct.
        /// </summary>
        /// <param name="occurrenceDateTime">
        ///     Specifies the date and time of an occurrence of the event.
        /// </param>
        public CrcErrorEvent(DateTime occurrenceDateTime)
        {
            OccurrenceDateTime = occurrenceDateTime;
        }

        /// <summary>
        ///     Gets the datetime of an occurrence of the event.
        /// </summary>
        public DateTime OccurrenceDateTime { get; private set; }

        /// <summary>
        ///     Gets <see cref="EventFlags.CrcError" />.
        /// </summary>
        public EventFlags EventType => EventFlags.CrcError;

        int IInternalEvent.Length => 3;

        void IInternalEvent.Decode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            OccurrenceDateTime = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index, 3));
        }

        void IInternalEvent.Encode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            Timestamp2000.GetTwoMinuteTimestamp(OccurrenceDateTime).GetBytes(true, 3, data, index);
        }
    }
}
