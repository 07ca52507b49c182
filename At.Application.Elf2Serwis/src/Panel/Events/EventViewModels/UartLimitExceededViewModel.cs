/*
 * Shows a read UART-limit-exceeded event as two labelled rows: when it occurred, in local time,
 * and the current value of the byte counter.
 */
using AT.Protocols.Pt012018.Data.Events;
using At.Application.Elf2Serwis.Languages;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    internal class UartLimitExceededViewModel : EventViewModelBase<UartLimitExceededEvent>
    {
        public override string Name => LanguageManager.String("Event_UartLimitExceeded_Header");

        public override EventProperty[] EventProperties
        {
            get
            {
                // The array is rebuilt from EventDetails on every read of the property. A missing
                // occurrence time leaves that row's value null through the null-conditional call
                // instead of throwing.
                EventProperty[] eventProperties = new EventProperty[2];

                eventProperties[0] = new EventProperty(
                    LanguageManager.String("Event_Occurrence_Label"),
                    ConvertToLocalTime(EventDetails.OccurrenceDateTime)?.ToString(DateFormat));

                eventProperties[1] = new EventProperty(
                    LanguageManager.String("Event_ByteCounterCurrentState_Label"),
                    EventDetails.CurrentValueOfByteCounter.ToString());

                return eventProperties;
            }
        }

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            // Keeps only the UART part of the read response, which the rows above then read.
            EventDetails = eventDetails.UartLimitExceededEvent;
        }
    }
}
