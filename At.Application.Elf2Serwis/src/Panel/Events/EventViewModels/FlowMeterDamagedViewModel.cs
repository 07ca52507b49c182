/*
 * Presents a flow-meter-damaged event as localized rows. OnEventDetailsReceivedWithoutError stores
 * the FlowMeterDamagedEvent taken from the read results in EventDetails. Each read of
 * EventProperties formats that stored event into label, value and unit rows, so the rows always
 * reflect the last event stored.
 */
using System;
using At.Application.Elf2Serwis.Languages;
using AT.Protocols.Pt012018.Data.Events;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    class FlowMeterDamagedViewModel : EventViewModelBase<FlowMeterDamagedEvent>
    {
        public override string Name => LanguageManager.String("Event_FlowMeterDamaged_Header");


        public override EventProperty[] EventProperties
         => new[]
             {
                new EventProperty( LanguageManager.String("Event_FirstOccurrence_Label"), ConvertToLocalTime(EventDetails.FirstOccurrence)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_BeginningOfLastOccurrence_Label"), ConvertToLocalTime(EventDetails.LastOccurrenceBeginning)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_EndOfLastOccurrence_Label"), ConvertToLocalTime(EventDetails.LastOccurrenceEnd)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_OccurrenceCount_Label"), EventDetails.Count.ToString() ),
                new EventProperty( LanguageManager.String("Event_Duration_Label"), EventDetails.Duration.ToString(), LanguageManager.String("Unit_min"))
             };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            EventDetails = eventDetails.FlowMeterDamagedEvent;
        }
    }
}
