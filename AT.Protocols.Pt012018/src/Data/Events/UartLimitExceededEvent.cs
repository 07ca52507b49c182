/*
 * Holds one Uart limit record, made of a timestamp and a four-byte counter, and maps it to a
 * 7-byte slice of a caller's buffer, with the timestamp at index and the counter at index + 3.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data.Events
{
    /// <summary>
    /// 0x4B - Uart Limit Exceeded
    /// </summary>
    public struct UartLimitExceededEvent : IInternalEvent
    {
        /// <summary>
        /// this() zero-fills the struct so the auto-property setters may run.
        /// </summary>
        public UartLimitExceededEvent(DateTime occurrenceDateTime, UInt32 currentValueOfByteCounter)
            :this()
        {
            OccurrenceDateTime = occurrenceDateTime;
            CurrentValueOfByteCounter = currentValueOfByteCounter;
        }

        /// <summary>
        /// Occurrence date and time (dd-MM-yyyy HH:mm:ss)
        /// rounded down to 2 minutes from 1.1.2000
        /// </summary>
        public DateTime OccurrenceDateTime { get; private set; }

        /// <summary>
        /// Uart Limit counter after Uart Limit Exceeded event appears
        /// </summary>
        public UInt32 CurrentValueOfByteCounter { get; private set; }

        public EventFlags EventType
        {
            get { return EventFlags.UartLimitExceeded; }
        }

        int IInternalEvent.Length
        {
            // 3 timestamp bytes + 4 counter bytes = 7.
            get { return 7; }
        }

        void IInternalEvent.Decode(Byte[] data, int index)
        {
            OccurrenceDateTime = Timestamp2000.DecodeTwoMinuteTimestamp(BitConverterExtension.ToUInt32(data, true, index, 3));
            // Unlike the timestamp, the counter is read with the overload that takes no byte
            // count, covering index + 3 to index + 6.
            CurrentValueOfByteCounter = BitConverterExtension.ToUInt32(data, true, index + 3);
        }

        void IInternalEvent.Encode(Byte[] data, int index)
        {
            BitConverterExtension.GetBytes(Timestamp2000.GetTwoMinuteTimestamp(OccurrenceDateTime), true, 3, data, index);
            // Uses the same offset as Decode so the counter reads back.
            BitConverterExtension.GetBytes(CurrentValueOfByteCounter, true, data, index + 3);
        }
    }
}
