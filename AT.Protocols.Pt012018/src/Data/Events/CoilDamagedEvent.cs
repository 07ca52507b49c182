using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    ///     Represents a <see cref="EventFlags.CoilDamaged" /> event.
    /// </summary>
    public struct CoilDamagedEvent : IInternalEvent
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="CoilDamagedEvent" /> struct.
        /// </summary>
        /// <param name="occurrenceDateTime">
        ///     Specifies the date and time of an occurrence of the event.
        /// </param>
        /// <param name="errorType">
        ///     A flag of error types:<br />
        ///     #0 — opening of ports to connect the sensors of the first temperature transducer<br />
        ///     #1 — opening of ports to connect the sensors of the second temperature transducer<br />
        ///     #2 — opening of the flow meter power circuit
        /// </param>
        public CoilDamagedEvent(DateTime occurrenceDateTime, byte errorType)
        {
            OccurrenceDateTime = occurrenceDateTime;
            ErrorType = errorType;
        }

        /// <summary>
        ///     Gets the datetime of an occurrence of the event.
        /// </summary>
        public DateTime OccurrenceDateTime { get; private set; }

        /// <summary>
        ///     Gets the error type:<br />
        ///     #0 — opening of ports to connect the sensors of the first temperature transducer<br />
        ///     #1 — opening of ports to connect the sensors of the second temperature transducer<br />
        ///     #2 — opening of the flow meter power circuit
        /// </summary>
        public byte ErrorType { get; private set; }

        /// <summary>
        ///     Gets <see cref="EventFlags.CoilDamaged" />.
        /// </summary>
        public EventFlags EventType => EventFlags.CoilDamaged;

        int IInternalEvent.Length => 4;

        void IInternalEvent.Decode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            OccurrenceDateTime = Timestamp2000.DecodeTwoMinuteTimestamp(data.ToUInt32(true, index, 3));

            // 8 bit; 3 byte
            ErrorType = data[index + 3];
        }

        void IInternalEvent.Encode(byte[] data, int index)
        {
            // 24 bit; 0..2 bytes
            Timestamp2000.GetTwoMinuteTimestamp(OccurrenceDateTime).GetBytes(true, 3, data, index);

            // 8 bit; 3 byte
            data[index + 3] = ErrorType;
        }
    }
}
