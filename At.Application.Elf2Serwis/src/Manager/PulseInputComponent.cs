/*
 * Holds pulse-input settings; Clone is a shallow copy, and because every member is a value type or
 * a string, the copy shares no mutable state.
 */
using At.Application.Elf2Serwis.Manager.Interfaces;
using System;

namespace At.Application.Elf2Serwis.Manager
{
    public class PulseInputComponent : IPulseInputComponent, ICloneable
    {
        public decimal Constant { get; set; }
        public string Accuracy { get; set; }
        public uint PulsType { get; set; }
        public ushort PulseDivisor { get; set; }
        public ushort PulseWeight { get; set; }

        public object Clone()
        {
            // MemberwiseClone copies all five properties.
            return (PulseInputComponent)MemberwiseClone();
        }
    }
}
