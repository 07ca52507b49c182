using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent registers read event arguments.
    /// </summary>
    public class RegistersReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets energy.
        /// </summary>
        public decimal Energy { get; }

        /// <summary>
        /// Gets coolness energy.
        /// </summary>
        public decimal CoolnessEnergy { get; }

        /// <summary>
        /// Gets total volume.
        /// </summary>
        public decimal Volume { get; }

        /// <summary>
        /// Gets coolness volume.
        /// </summary>
        public decimal CoolnessVolume { get; }

        /// <summary>
        /// Gets supply temperature.
        /// </summary>
        public uint SupplyTemperature { get; }

        /// <summary>
        /// Gets average supply temperature.
        /// </summary>
        public uint AverageSupplyTemperature { get; }

        /// <summary>
        /// Gets return temperature.
        /// </summary>
        public uint ReturnTemperature { get; }

        /// <summary>
        /// Gets average return temperature.
        /// </summary>
        public uint AverageReturnTemperature { get; }

        /// <summary>
        /// Gets instantaneous power.
        /// </summary>
        public uint InstantaneousPower { get; }

        /// <summary>
        /// Gets average power.
        /// </summary>
        public uint AveragePower { get; }

        /// <summary>
        /// Gets instantaneous flow.
        /// </summary>
        public uint InstantaneousFlow { get; }

        /// <summary>
        /// Gets average flow.
        /// </summary>
        public uint AverageFlow { get; }

        /// <summary>
        /// Gets Ca.
        /// </summary>
        public uint Ca { get; }

        /// <summary>
        /// Gets Cb.
        /// </summary>
        public int Cb { get; }

        /// <summary>
        /// Gets metrologic test.
        /// </summary>
        public uint MetrologicTest { get; }

        /// <summary>
        /// Gets pulse input 1 state.
        /// </summary>
        public bool PulseInput1State { get; }

        /// <summary>
        /// Gets pulse input 1 unit.
        /// </summary>
        public PulseInputUnits PulseInput1Unit { get; }

        /// <summary>
        /// Gets pulse input 1 power of ten.
        /// </summary>
        public sbyte PulseInput1PowerOfTen { get; }

        /// <summary>
        /// Gets pulse input 1 value.
        /// </summary>
        public decimal PulseInput1Value { get; }

        /// <summary>
        /// Gets pulse input 2 state.
        /// </summary>
        public bool PulseInput2State { get; }

        /// <summary>
        /// Gets pulse input 2 unit.
        /// </summary>
        public PulseInputUnits PulseInput2Unit { get; }

        /// <summary>
        /// Gets pulse input 2 power of ten.
        /// </summary>
        public sbyte PulseInput2PowerOfTen { get; }

        /// <summary>
        /// Gets pulse input 2 value.
        /// </summary>
        public decimal PulseInput2Value { get; }

        /// <summary>
        /// Gets pulse input 3 state.
        /// </summary>
        public bool PulseInput3State { get; }

        /// <summary>
        /// Gets pulse input 3 unit.
        /// </summary>
        public PulseInputUnits PulseInput3Unit { get; }

        /// <summary>
        /// Gets pulse input 3 power of ten.
        /// </summary>
        public sbyte PulseInput3PowerOfTen { get; }

        /// <summary>
        /// Gets pulse input 3 value.
        /// </summary>
        public decimal PulseInput3Value { get; }

        /// <summary>
        /// Gets pulse input 4 state.
        /// </summary>
        public bool PulseInput4State { get; }

        /// <summary>
        /// Gets pulse input 4 unit.
        /// </summary>
        public PulseInputUnits PulseInput4Unit { get; }

        /// <summary>
        /// Gets pulse input 4 power of ten.
        /// </summary>
        public sbyte PulseInput4PowerOfTen { get; }

        /// <summary>
        /// Gets pulse input 4 value.
        /// </summary>
        public decimal PulseInput4Value { get; }

        internal RegistersReadEventArgs(decimal energy, decimal coolnessEnergy, decimal volume, decimal coolnessVolume, uint supplyTemperature, uint averageSupplyTemperature, uint returnTemperature, uint averageReturnTemperature, uint instantaneousPower, uint averagePower, uint instantaneousFlow, uint averageFlow, uint ca, int cb, uint metrologicTest, bool pulseInput1State, PulseInputUnits pulseInput1Unit, Int6 pulseInput1PowerOfTen, decimal pulseInput1Value, bool pulseInput2State, PulseInputUnits pulseInput2Unit, Int6 pulseInput2PowerOfTen, decimal pulseInput2Value, bool pulseInput3State, PulseInputUnits pulseInput3Unit, Int6 pulseInput3PowerOfTen, decimal pulseInput3Value, bool pulseInput4State, PulseInputUnits pulseInput4Unit, Int6 pulseInput4PowerOfTen, decimal pulseInput4Value, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            Energy = energy;
            CoolnessEnergy = coolnessEnergy;
            Volume = volume;
            CoolnessVolume = coolnessVolume;
            SupplyTemperature = supplyTemperature;
            AverageSupplyTemperature = averageSupplyTemperature;
            ReturnTemperature = returnTemperature;
            AverageReturnTemperature = averageReturnTemperature;
            InstantaneousPower = instantaneousPower;
            AveragePower = averagePower;
            InstantaneousFlow = instantaneousFlow;
            AverageFlow = averageFlow;
            Ca = ca;
            Cb = cb;
            MetrologicTest = metrologicTest;
            PulseInput1State = pulseInput1State;
            PulseInput1Unit = pulseInput1Unit;
            PulseInput1PowerOfTen = (sbyte)pulseInput1PowerOfTen;
            PulseInput1Value = pulseInput1Value;
            PulseInput2State = pulseInput2State;
            PulseInput2Unit = pulseInput2Unit;
            PulseInput2PowerOfTen = (sbyte)pulseInput2PowerOfTen;
            PulseInput2Value = pulseInput2Value;
            PulseInput3State = pulseInput3State;
            PulseInput3Unit = pulseInput3Unit;
            PulseInput3PowerOfTen = (sbyte)pulseInput3PowerOfTen;
            PulseInput3Value = pulseInput3Value;
            PulseInput4State = pulseInput4State;
            PulseInput4Unit = pulseInput4Unit;
            PulseInput4PowerOfTen = (sbyte)pulseInput4PowerOfTen;
            PulseInput4Value = pulseInput4Value;
        }
    }
}
