using At.Application.Elf2Serwis.Enums;

namespace At.Application.Elf2Serwis.ViewModels
{
    /// <summary>What a pulse input's registers are read in: unit, state, power of ten and constant.</summary>
    public class EntryImpulsElementInfo
    {
        public EntryImpulsElementInfo(Unit unit, State state, PowerOfTen powerOfTen, decimal selectedConstant)
        {
            Unit = unit;
            State = state;
            PowerOfTen = powerOfTen;
            SelectedConstant = selectedConstant;
        }

        public Unit Unit { get; }
        public State State { get; }
        public PowerOfTen PowerOfTen { get; }
        public decimal SelectedConstant { get; }
    }
}
