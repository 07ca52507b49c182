/*
 * Presents a low-battery-voltage event as localized label/value rows. The base-class hook
 * OnEventDetailsReceivedWithoutError stores the event taken from the read result, and
 * EventProperties reads that stored event each time it is accessed.
 */
using System;
using At.Application.Elf2Serwis.Languages;
using AT.Protocols.Pt012018.Data.Events;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    class LowBatteryVoltageViewModel : EventViewModelBase<LowBatteryVoltageEvent>
    {
        public override string Name => LanguageManager.String("Event_LowBatteryVoltage_Header");


        /// <summary>
        /// This array is rebuilt on every access. A null result from ConvertToLocalTime leaves that
        /// row's value null rather than throwing.
        /// </summary>
        public override EventProperty[] EventProperties
            => new[]
            {
                new EventProperty( LanguageManager.String("Event_FirstOccurrence_Label"),ConvertToLocalTime(EventDetails.FirstOccurrence)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_BeginningOfLastOccurrence_Label"), ConvertToLocalTime(EventDetails.LastOccurrenceBeginning)?.ToString(DateFormat)),
                new EventProperty( LanguageManager.String("Event_DurationDays_Label"),EventDetails.Duration.ToString()),
            };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            EventDetails = eventDetails.LowBatteryVoltageEvent;
        }
    }
}
