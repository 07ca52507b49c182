/*
 * Displays one CRC error event: after a successful read the base passes the whole result here, the
 * override stores the CRC error entry, and a single row shows its occurrence time converted to
 * local time and formatted.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data.Events;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    internal class CrcErrorViewModel : EventViewModelBase<CrcErrorEvent>
    {
        public override string Name => LanguageManager.String("Event_CrcError_Header");

        public override EventProperty[] EventProperties => new[]
        {
            new EventProperty(LanguageManager.String("Event_Occurrence_Label"), ConvertToLocalTime(EventDetails.OccurrenceDateTime)?.ToString(DateFormat)),
        };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            EventDetails = eventDetails.CrcErrorEvent;
        }
    }
}
