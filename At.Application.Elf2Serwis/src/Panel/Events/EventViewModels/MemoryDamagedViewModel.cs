/*
 * Shows a memory-damaged event as a localized header with its occurrence time and error type. Both
 * rows are read from the event that OnEventDetailsReceivedWithoutError stored.
 */
using System;
using At.Application.Elf2Serwis.Languages;
using AT.Protocols.Pt012018.Data.Events;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    class MemoryDamagedViewModel : EventViewModelBase<MemoryDamagedEvent>
    {
        public override string Name => LanguageManager.String("Event_MemoryDamaged_Header");


        public override EventProperty[] EventProperties
            => new[]
            {
                new EventProperty( LanguageManager.String("Event_Occurrence_Label"), ConvertToLocalTime(EventDetails.OccurrenceDateTime)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_ErrorType_Label"), EventDetails.ErrorType.ToString("d")),
            };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            EventDetails = eventDetails.MemoryDamagedEvent;
        }
    }
}
