/*
 * Displays the flash CRC error event: the override takes that entry from a successful events read,
 * and EventProperties shows its first and last occurrence in local time plus the occurrence count.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data.Events;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    internal class FlashCrcErrorViewModel : EventViewModelBase<FlashCrcErrorEvent>
    {
        public override string Name => LanguageManager.String("Event_FlashCrcError_Header");

        /// <summary>
        /// A missing occurrence time is passed through as null by ConvertToLocalTime, so that row's
        /// value is null rather than a formatted string.
        /// </summary>
        public override EventProperty[] EventProperties => new[]
        {
            new EventProperty(LanguageManager.String("Event_FirstOccurrence_Label"), ConvertToLocalTime(EventDetails.FirstOccurrence)?.ToString(DateFormat)),
            new EventProperty(LanguageManager.String("Event_LastOccurrence_Label"), ConvertToLocalTime(EventDetails.LastOccurrence)?.ToString(DateFormat)),
            new EventProperty(LanguageManager.String("Event_OccurrenceCount_Label"), EventDetails.Count.ToString()),
        };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            EventDetails = eventDetails.FlashCrcErrorEvent;
        }
    }
}
