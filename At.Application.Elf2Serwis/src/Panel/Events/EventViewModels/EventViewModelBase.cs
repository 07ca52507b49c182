/*
 * Shared base for a single-event view: OnAcceptCommand subscribes a one-shot handler and asks the
 * meter to read events, and the handler checks the response and hands a successful result to the
 * subclass, which stores its entry in EventDetails. Setting EventDetails or WasRead raises change
 * notifications, and a change of read time format re-raises EventProperties so dates are
 * reconverted. Cleanup must be called to drop both event subscriptions.
 */
using System;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data.Events;

namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    internal abstract class EventViewModelBase<T> : FrameViewModel where T : IEvent
    {
        /// <summary>
        /// Dates render as two-digit day, month, hour and minute with a four-digit year.
        /// </summary>
        protected const string DateFormat = "dd.MM.yyyy HH:mm";

        private T _eventDetails;
        private bool _wasRead;

        public abstract EventProperty[] EventProperties { get; }

        public bool WasRead
        {
            get => _wasRead;
            protected set
            {
                _wasRead = value;
                RaisePropertyChanged(nameof(WasRead));
            }
        }

        /// <summary>
        /// The time-format subscription lives until Cleanup removes it.
        /// </summary>
        protected EventViewModelBase()
        {
            DateTimeDisplayManager.Current.ReadTimeFormatChanged += OnReadTimeFormatChanged;
            WasRead = false;
        }

        public override ParameterCloneable GetFrame()
        {
            return null;
        }

        public override void Cleanup()
        {
            HeatMeterManager.Current.EventService.ReadParameter -= EventService_ReadParameter;
            DateTimeDisplayManager.Current.ReadTimeFormatChanged -= OnReadTimeFormatChanged;
            WasRead = false;

            base.Cleanup();
        }

        public void UpdateVisibility(bool wasread)
        {
            WasRead = wasread;
        }

        /// <summary>
        /// The setter raises change notifications for both EventProperties and WasRead, so the rows
        /// are rebuilt on the next read of the property.
        /// </summary>
        internal T EventDetails
        {
            get => _eventDetails;
            set
            {
                _eventDetails = value;
                RaisePropertyChanged(nameof(EventProperties));
                RaisePropertyChanged(nameof(WasRead));
            }
        }

        protected override void OnAcceptCommand()
        {
            WasRead = false;

            // Removing before adding keeps exactly one subscription when accept is pressed again
            // before a response arrives.
            HeatMeterManager.Current.EventService.ReadParameter -= EventService_ReadParameter;
            HeatMeterManager.Current.EventService.ReadParameter += EventService_ReadParameter;

            HeatMeterManager.Current.ReadEvents();
        }

        /// <summary>
        /// A null date stays null; any other value is converted by the display manager.
        /// </summary>
        protected DateTime? ConvertToLocalTime(DateTime? date)
        {
            return date == null ? (DateTime?)null : DateTimeDisplayManager.Current.ConvertToLocal(date);
        }

        protected virtual void OnReadTimeFormatChanged(object sender, ReadTimeFormatEventArgs e)
        {
            RaisePropertyChanged(nameof(EventProperties));
        }

        private void EventService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Unsubscribing first makes the handler run for one response only.
            HeatMeterManager.Current.EventService.ReadParameter -= EventService_ReadParameter;

            if (responseEventArgs.Exception != null || responseEventArgs.ErrorCode != ErrorCodes.Ok)
            {
                DialogManager.Current.OnShowAlert(Languages.LanguageManager.String("Events_Header"), Languages.LanguageManager.String("EventsReadCommunicationError_Alert"));
                return;
            }

            // A successful response that is not an events read result is ignored and WasRead stays
            // false.
            if (!(responseEventArgs is EventsReadEventArgs events)) return;

            OnEventDetailsReceivedWithoutError(events);
            WasRead = true;
        }

        internal abstract void OnEventDetailsReceivedWithoutError(EventsReadEventArgs eventDetails);
    }
}
