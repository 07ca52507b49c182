/*
 * Holds one measurement-track error record and maps it to a four-byte slice of a caller's buffer:
 * a three-byte timestamp at index, then one raw error byte at index + 3. Encode and Decode use the
 * same offsets and flag, so a record encoded at an index decodes back from that index.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    /// 0x4C - Measurement track error
    /// </summary>
    public struct MeasurementTrackErrorEvent : IInternalEvent
    {
        /// <summary>
        /// Chaining to this() zero-fills the struct first, because C# requires every struct field
        /// to be assigned before the constructor may call its auto-property setters.
        /// </summary>
        public MeasurementTrackErrorEvent(DateTime occurrenceDateTime, Byte errorType)
            : this()
        {
            OccurrenceDateTime = occurrenceDateTime;
            ErrorType = errorType;
        }

        /// <summary>
        /// Occurrence date and time (dd-MM-yyyy HH:mm:ss)
        /// rounded down to 2 minutes from 1.1.2000
        /// </summary>
        public DateTime OccurrenceDateTime { get; private set; }

        /// <summary>
        /// TypeError (0x01)
        /// </summary>
        public Byte ErrorType { get; private set; }

        public EventFlags EventType
        {
            get { return EventFlags.MeasurementTrackError; }
        }

        int IInternalEvent.Length
        {
            get { return 4; }
        }

        void IInternalEvent.Decode(Byte[] data, int index)
        {
            OccurrenceDateTime = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index, 3));
            // ErrorType is kept as a raw byte, so any value from 0 to 255 decodes without a check.
            ErrorType = data[index + 3];
        }

        void IInternalEvent.Encode(Byte[] data, int index)
        {
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(OccurrenceDateTime), true, 3, data, index);
            data[index + 3] = ErrorType;
        }
    }
}
