/*
 * Turns a measurement-track error event into a localized header and two rows, the occurrence time
 * and the error type. The rows come from the event stored when the base class reports a read with
 * no error.
 */
using System;
using At.Application.Elf2Serwis.Languages;
using AT.Protocols.Pt012018.Data.Events;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    class MeasurementTrackErrorViewModel : EventViewModelBase<MeasurementTrackErrorEvent>
    {
        public override string Name => LanguageManager.String("Event_MeasurementTrackError_Header");

        public override EventProperty[] EventProperties => new[]
        {
                new EventProperty(LanguageManager.String("Event_Occurrence_Label"),ConvertToLocalTime(EventDetails.OccurrenceDateTime)?.ToString(DateFormat)),
                new EventProperty(LanguageManager.String("Event_ErrorType_Label"),EventDetails.ErrorType.ToString())
             };

        internal override void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails)
        {
            EventDetails = eventDetails.MeasurementTrackErrorEvent;
        }
    }
}
