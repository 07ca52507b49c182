/*
 * Immutable container of fifteen settings values, stored as given by the constructor with no range
 * checks. Two internal helpers split ClientNumber into a decimal high part and low part.
 */
namespace AT.Protocols.Pt012018.Data
{
    public class BlockB2
    {
        public ushort Err42H10C { get; }
        public ushort Time42H { get; }
        public uint ClientNumber { get; }
        public ushort AddressCycle1 { get; }
        public ushort AddressCycle2 { get; }
        public ushort AddressCycle3 { get; }
        public ushort AddressCycle4 { get; }
        public byte UartSpeed { get; }
        public byte NetworkNumber1 { get; }
        public byte ReadingHourDayOfMonth { get; }
        public byte ReadingDayMonth { get; }
        public byte ReadingMonthYear { get; }
        public ushort CyclePeriod1 { get; }
        public ushort CyclePeriod2 { get; }
        public byte PulseOutput { get; }
        
        /// <summary>
        /// High part of a decimal split at 10,000, not a bit split: ClientNumber 123456789 gives
        /// 12345. The quotient fits a ushort only while ClientNumber is below 655,360,000, because
        /// larger values give quotients above 65535.
        /// </summary>
        internal ushort ClientNumberMsw => (ushort)(ClientNumber / 10000);
        /// <summary>
        /// Low part of the same split, always 0 to 9999, so high * 10000 + low rebuilds the number:
        /// 123456789 gives 6789.
        /// </summary>
        internal ushort ClientNumberLsw => (ushort)(ClientNumber % 10000);

        /// <summary>
        /// Arguments follow property order, and several neighbouring parameters share the type
        /// ushort or byte, so a swapped pair compiles without any warning.
        /// </summary>
        public BlockB2(
            ushort err42H10C,
            ushort time42H,
            uint clientNumber,
            ushort addressCycle1,
            ushort addressCycle2,
            ushort addressCycle3,
            ushort addressCycle4,
            byte uartSpeed, 
            byte networkNumber1,
            byte readingHourDayOfMonth,
            byte readingDayMonth,
            byte readingMonthYear,
            ushort cyclePeriod1,
            ushort cyclePeriod2,
            byte pulseOutput)
        {
            Err42H10C = err42H10C;
            Time42H = time42H;
            ClientNumber = clientNumber;
            AddressCycle1 = addressCycle1;
            AddressCycle2 = addressCycle2;
            AddressCycle3 = addressCycle3;
            AddressCycle4 = addressCycle4;
            UartSpeed = uartSpeed;
            NetworkNumber1 = networkNumber1;
            ReadingHourDayOfMonth = readingHourDayOfMonth;
            ReadingDayMonth = readingDayMonth;
            ReadingMonthYear = readingMonthYear;
            CyclePeriod1 = cyclePeriod1;
            CyclePeriod2 = cyclePeriod2;
            PulseOutput = pulseOutput;
        }
    }
}
