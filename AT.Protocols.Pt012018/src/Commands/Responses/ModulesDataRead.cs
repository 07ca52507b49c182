/*
 * Reply to the modules data read (67 bytes): timestamp (4), error flags (2), energy (8, as in
 * RegisterRead: integer part and remnant of 10^8), volume (4), coolness energy (8), coolness
 * volume (4), pulse inputs 1-4 (4 each), flow, power, supply and return temperature (2 each),
 * work time, work-with-error time and metrologic test (4 each), M-Bus status (1).
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Every field sits at a fixed offset in a 67-byte payload and is read and written with the
    /// same conversion flag, so OnEncode is the inverse of OnDecode; an offset change has to be
    /// made in both methods and in the array size.
    /// </summary>
    public class ModulesDataRead : ResponseBase
    {
        /// <summary>
        /// Divisor between the two 4-byte energy words: the first counts whole 10^8 units, the
        /// second holds the remainder below 10^8.
        /// </summary>
        private const uint OneHundredMillion = 100000000;

        public ModulesDataRead() : base(CommandCodes.ModulesDataRead) { }

        public ModulesDataRead(byte[] data) : base(data, CommandCodes.ModulesDataRead) { }

        public ModulesDataRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.ModulesDataRead) { }

        /// <summary>
        /// All 18 values are assigned before EncodeContent, because OnEncode reads every property
        /// to fill the payload.
        /// </summary>
        public ModulesDataRead(uint timeStamp, ushort errorFlags, decimal energy, uint volume, decimal coolnessEnergy, uint coolnessVolume,
            uint pulseInput1Value, uint pulseInput2Value, uint pulseInput3Value, uint pulseInput4Value, ushort flow, ushort power,
            ushort supplyTemperature, ushort returnTemperature, uint workTime, uint workWithErrorTime, uint metrologicTest, byte statusMbus)
            : base(CommandCodes.ModulesDataRead)
        {
            TimeStamp = timeStamp;
            ErrorFlags = errorFlags;
            Energy = energy;
            Volume = volume;
            CoolnessEnergy = coolnessEnergy;
            CoolnessVolume = coolnessVolume;
            PulseInput1Value = pulseInput1Value;
            PulseInput2Value = pulseInput2Value;
            PulseInput3Value = pulseInput3Value;
            PulseInput4Value = pulseInput4Value;
            Flow = flow;
            Power = power;
            SupplyTemperature = supplyTemperature;
            ReturnTemperature = returnTemperature;
            WorkTime = workTime;
            WorkWithErrorTime = workWithErrorTime;
            MetrologicTest = metrologicTest;
            StatusMbus = statusMbus;
            EncodeContent();
        }

        public uint TimeStamp { get; private set; }
        public ushort ErrorFlags { get; private set; }
        /// <summary>
        /// Energy and CoolnessEnergy are decimal because the recombined value can reach about 4.29
        /// × 10^17, beyond the range where double is exact.
        /// </summary>
        public decimal Energy { get; private set; }
        public uint Volume { get; private set; }
        public decimal CoolnessEnergy { get; private set; }
        public uint CoolnessVolume { get; private set; }
        public uint PulseInput1Value { get; private set; }
        public uint PulseInput2Value { get; private set; }
        public uint PulseInput3Value { get; private set; }
        public uint PulseInput4Value { get; private set; }
        /// <summary>
        /// Flow, Power and the two temperatures are kept as the raw ushort values from the payload;
        /// no scaling is applied here.
        /// </summary>
        public ushort Flow { get; private set; }
        public ushort Power { get; private set; }
        public ushort SupplyTemperature { get; private set; }
        public ushort ReturnTemperature { get; private set; }
        public uint WorkTime { get; private set; }
        public uint WorkWithErrorTime { get; private set; }
        public uint MetrologicTest { get; private set; }
        public byte StatusMbus { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // The expected length 67 matches the last read, StatusMbus at offset 66.
            if (IsErrorReply(encodedData, 67)) return null;
            TimeStamp = encodedData.ToUInt32(true, 0);
            ErrorFlags = encodedData.ToUInt16(true, 4);
            // Casting the first word to decimal before multiplying keeps the product from wrapping
            // as uint arithmetic would for any word above 42; for words 12 and 34,567,890 the
            // result is 12 × 100,000,000 + 34,567,890 = 1,234,567,890.
            Energy = (decimal)encodedData.ToUInt32(true, 6) * OneHundredMillion + encodedData.ToUInt32(true, 10);
            Volume = encodedData.ToUInt32(true, 14);
            CoolnessEnergy = (decimal)encodedData.ToUInt32(true, 18) * OneHundredMillion + encodedData.ToUInt32(true, 22);
            CoolnessVolume = encodedData.ToUInt32(true, 26);
            PulseInput1Value = encodedData.ToUInt32(true, 30);
            PulseInput2Value = encodedData.ToUInt32(true, 34);
            PulseInput3Value = encodedData.ToUInt32(true, 38);
            PulseInput4Value = encodedData.ToUInt32(true, 42);
            Flow = encodedData.ToUInt16(true, 46);
            Power = encodedData.ToUInt16(true, 48);
            SupplyTemperature = encodedData.ToUInt16(true, 50);
            ReturnTemperature = encodedData.ToUInt16(true, 52);
            WorkTime = encodedData.ToUInt32(true, 54);
            WorkWithErrorTime = encodedData.ToUInt32(true, 58);
            MetrologicTest = encodedData.ToUInt32(true, 62);
            StatusMbus = encodedData[66];
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // A non-success reply is encoded by ResponseBase instead of the 67-byte layout.
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[67];
            TimeStamp.GetBytes(true, data, 0);
            // After the flags, Energy is split into offsets 6 and 10 by Math.Floor(Energy / 10^8)
            // and Energy % 10^8, so 1,234,567,890 becomes 12 and 34,567,890; a fraction is cut off
            // by the uint cast, and a negative value or one needing a first word above
            // uint.MaxValue throws OverflowException.
            ErrorFlags.GetBytes(true, data, 4);
            ((uint)Math.Floor(Energy / OneHundredMillion)).GetBytes(true, data, 6);
            ((uint)(Energy % OneHundredMillion)).GetBytes(true, data, 10);
            // After Volume, CoolnessEnergy is split exactly as Energy, into offsets 18 and 22.
            Volume.GetBytes(true, data, 14);
            ((uint)Math.Floor(CoolnessEnergy / OneHundredMillion)).GetBytes(true, data, 18);
            ((uint)(CoolnessEnergy % OneHundredMillion)).GetBytes(true, data, 22);
            CoolnessVolume.GetBytes(true, data, 26);
            PulseInput1Value.GetBytes(true, data, 30);
            PulseInput2Value.GetBytes(true, data, 34);
            PulseInput3Value.GetBytes(true, data, 38);
            PulseInput4Value.GetBytes(true, data, 42);
            Flow.GetBytes(true, data, 46);
            Power.GetBytes(true, data, 48);
            SupplyTemperature.GetBytes(true, data, 50);
            ReturnTemperature.GetBytes(true, data, 52);
            WorkTime.GetBytes(true, data, 54);
            WorkWithErrorTime.GetBytes(true, data, 58);
            MetrologicTest.GetBytes(true, data, 62);
            // The single M-Bus status byte fills the last index of the payload.
            data[66] = StatusMbus;
            return data;
        }
    }
}
