/*
 * Shows a yearly flow-overflow event as six labelled rows: the first occurrence, the start and end
 * of the last occurrence, the occurrence count, the duration in days, and the peak flow in l/h.
 * The rows are rebuilt from EventDetails, which is set when a read response arrives.
 */
using AT.Protocols.Pt012018.Data.Events;
using At.Application.Elf2Serwis.Languages;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    internal class YearQpOverflowViewModel : EventViewModelBase<YearQpOverflowEvent>
    {
        public override string Name => LanguageManager.String("Event_YearQpOverflow_Header");

        public override EventProperty[] EventProperties
        {
            get
            {
                // A fresh array is built on each get. The three dates pass through
                // ConvertToLocalTime and DateFormat, and a null date leaves that row's value null
                // rather than throwing.
                EventProperty[] eventProperties = new EventProperty[6];

                eventProperties[0] = new EventProperty(
                    LanguageManager.String("Event_FirstOccurrence_Label"),
                    ConvertToLocalTime(EventDetails.FirstOccurrence)?.ToString(DateFormat));

                eventProperties[1] = new EventProperty(
                    LanguageManager.String("Event_BeginningOfLastOccurrence_Label"),
                    ConvertToLocalTime(EventDetails.LastOccurrenceBeginning)?.ToString(DateFormat));

                eventProperties[2] = new EventProperty(
                    LanguageManager.String("Event_EndOfLastOccurrence_Label"),
                    ConvertToLocalTime(EventDetails.LastOccurrenceEnd)?.ToString(DateFormat));

                eventProperties[3] = new EventProperty(
                    LanguageManager.String("Event_OccurrenceCount_Label"),
                    EventDetails.Count.ToString());

                eventProperties[4] = new EventProperty(
                    LanguageManager.String("Event_DurationDays_Label"),
                    EventDetails.Duration.ToString());

                // This is the only row that passes a third argument, the localized unit text shown
                // with the peak flow value.
                eventProperties[5] = new EventProperty(
                    LanguageManager.String("Event_PeakFlowValue_Label"),
                    EventDetails.PeakFlowValue.ToString(),
                    LanguageManager.String("Unit_lh"));

                return eventProperties;
            }
        }

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            // Stores the yearly-overflow part of the read response as the details that
            // EventProperties formats.
            EventDetails = eventDetails.YearQpOverflowEvent;
        }
    }
}
