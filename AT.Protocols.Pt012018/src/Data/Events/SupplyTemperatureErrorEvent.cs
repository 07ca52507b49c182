/*
 * Holds one supply-temperature error record and maps it to an 18-byte slice of a caller's buffer.
 * The three-byte timestamps sit at offsets 0, 3 and 6, Count at 9, Duration at 11, Volume at 13
 * and one error-kind byte at 17. The layout and Length equal those of the return-temperature
 * record, and Encode and Decode must keep the same offsets for a record to read back.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    /// 0x46 - Supply temperature error
    /// </summary>
    public struct SupplyTemperatureErrorEvent : IInternalEvent
    {
        /// <summary>
        /// this() zero-fills the struct so its auto-property setters may run in the constructor;
        /// the error kind and the counters are stored unchecked.
        /// </summary>
        public SupplyTemperatureErrorEvent(DateTime firstOccurrence, DateTime lastOccurrenceBeginning, DateTime lastOccurrenceEnd,
                                    ushort count, ushort duration, uint volume, TemperatureErrorTypes errorType)
            : this()
        {
            FirstOccurrence = firstOccurrence;
            LastOccurrenceBeginning = lastOccurrenceBeginning;
            LastOccurrenceEnd = lastOccurrenceEnd;
            Count = count;
            Duration = duration;
            Volume = volume;
            ErrorType = errorType;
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
        /// Volume whilst supply temperature errorr event persisted
        /// </summary>
        public uint Volume { get; private set; }

        /// <summary>
        /// HighError 0x01 / LowError 0x02
        /// </summary>
        public TemperatureErrorTypes ErrorType { get; private set; }

        public EventFlags EventType
        {
            get { return EventFlags.SupplyTemperatureError; }
        }

        int IInternalEvent.Length
        {
            // 18 = 3 × 3 timestamp bytes + 2 + 2 + 4 + 1 for the error byte, so callers need that
            // many bytes from index.
            get { return 18; }
        }

        /// <summary>
        /// Reached only through IInternalEvent; casting a struct local to it boxes a copy, so the
        /// decoded values end up in that copy.
        /// </summary>
        void IInternalEvent.Decode(Byte[] data, int index)
        {
            FirstOccurrence = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index, 3));
            LastOccurrenceBeginning = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index + 3, 3));
            LastOccurrenceEnd = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index + 6, 3));
            Count = BitConverterExtension.ToUInt16(data, true, index + 9);
            Duration = BitConverterExtension.ToUInt16(data, true, index + 11);
            Volume = BitConverterExtension.ToUInt32(data, true, index + 13);
            // Any byte from 0 to 255 becomes a TemperatureErrorTypes value; an undefined one is
            // not rejected here.
            ErrorType = (TemperatureErrorTypes) data[index + 17];
        }

        void IInternalEvent.Encode(Byte[] data, int index)
        {
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(FirstOccurrence), true, 3, data, index);
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceBeginning), true, 3, data, index + 3);
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(LastOccurrenceEnd), true, 3, data, index + 6);
            BitConverterExtension.GetBytes(Count, true, data, index + 9);
            BitConverterExtension.GetBytes(Duration, true, data, index + 11);
            BitConverterExtension.GetBytes(Volume, true, data, index + 13);
            // Writes the low eight bits of the enum value as the record's last byte.
            data[index + 17] = (byte) ErrorType;
        }
    }
}
