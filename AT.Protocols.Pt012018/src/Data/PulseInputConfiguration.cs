/*
 * Carries one pulse input's settings: state, unit, power of ten, divisor and weight. The power of
 * ten arrives as Int6, so it lies in -32..31 and is stored as sbyte; the other values are stored
 * as given.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data
{
    public struct PulseInputConfiguration
    {
        public PulseInputConfiguration(bool inputState, PulseInputUnits unit, Int6 powerOfTen, ushort pulseDivisor, ushort pulseWeight) : this ()
        {
             InputState = inputState;
             Unit= unit;
             PowerOfTen = powerOfTen;
             PulseDivisor = pulseDivisor;
             PulseWeight = pulseWeight;          
        }
        
        public bool InputState { get; }
        
        public PulseInputUnits Unit { get; }
        
        public sbyte PowerOfTen { get; }
        
        public ushort PulseDivisor { get; }
        
        public ushort PulseWeight { get; }
    }
}
