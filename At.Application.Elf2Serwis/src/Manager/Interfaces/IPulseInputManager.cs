/*
 * Exposes the pulse input entries through a getter-only enumerable.
 */
using System.Collections.Generic;

namespace At.Application.Elf2Serwis.Manager.Interfaces
{
    public interface IPulseInputManager
    {
        IEnumerable<IEntryPulsInputModel> ImpulsList { get; }
    }
}
