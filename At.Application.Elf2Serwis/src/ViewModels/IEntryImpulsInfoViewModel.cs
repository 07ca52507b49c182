/*
 * View model contract that exposes four pulse input info elements through getters and raises
 * PropertyChanged through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace At.Application.Elf2Serwis.ViewModels
{
    public interface IEntryImpulsInfoViewModel : INotifyPropertyChanged
    {
        EntryImpulsElementInfo ImpulsOne { get; }

        EntryImpulsElementInfo ImpulsTwo { get; }

        EntryImpulsElementInfo ImpulsThree { get; }

        EntryImpulsElementInfo ImpulsFour { get; }

        /// <summary>
        /// Replaces all four elements in one call, since the four properties have no setters.
        /// </summary>
        void SetUnits(EntryImpulsElementInfo impulsOne, EntryImpulsElementInfo impulsTwo, EntryImpulsElementInfo impulsThree, EntryImpulsElementInfo impulsFour);
    }
}
