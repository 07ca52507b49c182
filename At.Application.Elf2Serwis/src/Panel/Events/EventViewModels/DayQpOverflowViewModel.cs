/*
 * Displays the daily Qp overflow event: after a successful read the override takes that entry from
 * the result, and EventProperties renders first occurrence, start and end of the last occurrence,
 * count, duration and peak flow.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data.Events;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    internal class DayQpOverflowViewModel : EventViewModelBase<DayQpOverflowEvent>
    {
        public override string Name => LanguageManager.String("Event_DayQpOverflow_Header");

        /// <summary>
        /// A null time passes through ConvertToLocalTime, and ?. then leaves that row's value null
        /// instead of formatting it; the duration and peak flow rows add a localized unit, which
        /// EventProperty prefixes with a space, so a duration of 15 shows as "15" followed by a
        /// space and the minutes unit.
        /// </summary>
        public override EventProperty[] EventProperties => new[]
        {
            new EventProperty(LanguageManager.String("Event_FirstOccurrence_Label"), ConvertToLocalTime(EventDetails.FirstOccurrence)?.ToString(DateFormat)),
            new EventProperty(LanguageManager.String("Event_BeginningOfLastOccurrence_Label"), ConvertToLocalTime(EventDetails.LastOccurrenceBeginning)?.ToString(DateFormat)),
            new EventProperty(LanguageManager.String("Event_EndOfLastOccurrence_Label"), ConvertToLocalTime(EventDetails.LastOccurrenceEnd)?.ToString(DateFormat)),
            new EventProperty(LanguageManager.String("Event_OccurrenceCount_Label"), EventDetails.Count.ToString()),
            new EventProperty(LanguageManager.String("Event_Duration_Label"), EventDetails.Duration.ToString(), LanguageManager.String("Unit_min")),
            new EventProperty(LanguageManager.String("Event_PeakFlowValue_Label"), EventDetails.PeakFlowValue.ToString(), LanguageManager.String("Unit_lh")),
        };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            EventDetails = eventDetails.DayQpOverflowEvent;
        }
    }
}
