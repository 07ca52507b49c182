/*
 * Contract for a cloneable pulse input entry with a settable component and state, while unit and
 * power of ten are read-only.
 */
namespace At.Application.Elf2Serwis.Manager.Interfaces
{
    using At.Application.Elf2Serwis.Enums;
    using System;

    public interface IEntryPulsInputModel : ICloneable
    {
        IPulseInputComponent PulseInput { get; set; }

        State State { get; set; }

        Unit Unit { get; }

        PowerOfTen PowerOfTen { get; }
    }
}
