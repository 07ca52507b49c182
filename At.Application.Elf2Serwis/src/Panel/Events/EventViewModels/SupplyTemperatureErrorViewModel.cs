/*
 * Builds seven display rows for a supply-temperature error event. It uses the same layout as the
 * return-temperature view: local timestamps, count, duration in days, volume in litres, and an
 * error type formatted with "d". Rows are rebuilt from the stored event on each access to
 * EventProperties.
 */
using System;
using At.Application.Elf2Serwis.Languages;
using AT.Protocols.Pt012018.Data.Events;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    class SupplyTemperatureErrorViewModel : EventViewModelBase<SupplyTemperatureErrorEvent>
    {
        public override string Name => LanguageManager.String("Event_SupplyTemperatureError_Header");


        public override EventProperty[] EventProperties
           => new[]
            {
                new EventProperty( LanguageManager.String("Event_FirstOccurrence_Label"),ConvertToLocalTime(EventDetails.FirstOccurrence)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_BeginningOfLastOccurrence_Label"), ConvertToLocalTime(EventDetails.LastOccurrenceBeginning)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_EndOfLastOccurrence_Label"),ConvertToLocalTime(EventDetails.LastOccurrenceEnd)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_OccurrenceCount_Label"), EventDetails.Count.ToString() ),
                new EventProperty( LanguageManager.String("Event_DurationDays_Label"), EventDetails.Duration.ToString()),
                new EventProperty( LanguageManager.String("Event_Volume_Label"),EventDetails.Volume.ToString(), LanguageManager.String("Unit_l")),
                new EventProperty( LanguageManager.String("Event_ErrorType_Label"), EventDetails.ErrorType.ToString("d"))
            };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            // The event is taken from the read result's supply-temperature property, which is the
            // source for all the rows above.
            EventDetails = eventDetails.SupplyTemperatureErrorEvent;
        }
    }
}
