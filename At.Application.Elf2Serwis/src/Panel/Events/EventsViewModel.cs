/*
 * Aggregates nineteen single-event views on one events screen and fills them all from each events
 * read. The constructor subscribes to the event service's ReadParameter and marks every child
 * unread; each response is checked, then every child's EventDetails is set from the matching entry
 * and all are marked read. Children also hold their own subscriptions, so Cleanup removes this
 * handler and calls Cleanup on every child before the base.
 */
using System;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Panel.Events.EventViewModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using AT.Protocols.Pt012018.Data.Events;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Elf2Serwis.Panel.Events
{
    internal class EventsViewModel : FrameViewModel
    {
        /// <summary>
        /// No title of its own; the child views carry the localized headers.
        /// </summary>
        public override string Name => null;

        /// <summary>
        /// Hides the base command: without the Events permission the binding receives null instead
        /// of the accept command, checked on each get.
        /// </summary>
        public new RelayCommand AcceptCommand => PermissionManager.Current.HasPermission(Enums.Permission.Events) ? base.AcceptCommand : null;

        /// <summary>
        /// Each child is created once with this view model and never replaced, so bindings to it
        /// stay valid; the child's constructor already subscribes to read-time-format changes.
        /// </summary>
        public MinimumFlowViewModel MinimumFlowEvent { get; } = new MinimumFlowViewModel();

        public FlowMeterDamagedViewModel FlowMeterDamagedEvent { get; } = new FlowMeterDamagedViewModel();

        public ReturnTemperatureErrorViewModel ReturnTemperatureErrorEvent { get; } = new ReturnTemperatureErrorViewModel();

        public SupplyTemperatureErrorViewModel SupplyTemperatureErrorEvent { get; } = new SupplyTemperatureErrorViewModel();

        public TemperatureDifferenceErrorViewModel TemperatureDifferenceErrorEvent { get; } = new TemperatureDifferenceErrorViewModel();

        public MaximumFlowViewModel MaximumFlowEvent { get; } = new MaximumFlowViewModel();

        public MemoryDamagedViewModel MemoryDamagedEvent { get; } = new MemoryDamagedViewModel();

        public LowBatteryVoltageViewModel LowBatteryVoltageEvent { get; } = new LowBatteryVoltageViewModel();

        public DayQpOverflowViewModel DayQpOverflowEvent { get; } = new DayQpOverflowViewModel();

        public YearQpOverflowViewModel YearQpOverflowEvent { get; } = new YearQpOverflowViewModel();

        public TemperatureDifferenceTooLowViewModel TooLowTemperatureDifferenceEvent { get; } = new TemperatureDifferenceTooLowViewModel();

        public CrcErrorViewModel CrcErrorEvent { get; } = new CrcErrorViewModel();

        public FlashCrcErrorViewModel FlashCrcErrorEvent { get; } = new FlashCrcErrorViewModel();

        public CriticalBatteryVoltageViewModel CriticalBatteryVoltageEvent { get; } = new CriticalBatteryVoltageViewModel();

        public ProcessorTemperatureExceededViewModel ProcessorTemperatureExceededEvent { get; } = new ProcessorTemperatureExceededViewModel();

        public UartLimitExceededViewModel UartLimitExceededEvent { get; } = new UartLimitExceededViewModel();

        public MeasurementTrackErrorViewModel MeasurementTrackErrorEvent { get; } = new MeasurementTrackErrorViewModel();

        public CoilsDamagedViewModel CoilDamagedEvent { get; } = new CoilsDamagedViewModel();

        public ReverseFlowViewModel ReverseFlowEvent { get; } = new ReverseFlowViewModel();

        /// <summary>
        /// This subscription lasts for the whole lifetime of this view model, unlike the one-shot
        /// subscriptions children add on accept.
        /// </summary>
        public EventsViewModel()
        {
            // Removing first guards against a double subscription on the shared service.
            HeatMeterManager.Current.EventService.ReadParameter -= EventService_ReadParameter;
            HeatMeterManager.Current.EventService.ReadParameter += EventService_ReadParameter;

            // Starts with every child marked unread until a successful read arrives.
            UpdateVisibility(false);
        }

        /// <summary>
        /// Drops this handler first, then releases each child's own subscriptions; a child added to
        /// the properties must also be added here or its time-format subscription is never removed.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.EventService.ReadParameter -= EventService_ReadParameter;

            MinimumFlowEvent.Cleanup();
            FlowMeterDamagedEvent.Cleanup();
            ReturnTemperatureErrorEvent.Cleanup();
            SupplyTemperatureErrorEvent.Cleanup();
            TemperatureDifferenceErrorEvent.Cleanup();
            MaximumFlowEvent.Cleanup();
            MemoryDamagedEvent.Cleanup();
            LowBatteryVoltageEvent.Cleanup();
            DayQpOverflowEvent.Cleanup();
            YearQpOverflowEvent.Cleanup();
            TooLowTemperatureDifferenceEvent.Cleanup();
            CrcErrorEvent.Cleanup();
            FlashCrcErrorEvent.Cleanup();
            CriticalBatteryVoltageEvent.Cleanup();
            ProcessorTemperatureExceededEvent.Cleanup();
            UartLimitExceededEvent.Cleanup();
            MeasurementTrackErrorEvent.Cleanup();
            CoilDamagedEvent.Cleanup();
            ReverseFlowEvent.Cleanup();

            base.Cleanup();
        }

        /// <summary>
        /// Pushes one read state to all children; a new child must be listed here too or it keeps
        /// its own stale state.
        /// </summary>
        public void UpdateVisibility(bool wasread = false)
        {
            MinimumFlowEvent.UpdateVisibility(wasread);
            FlowMeterDamagedEvent.UpdateVisibility(wasread);
            ReturnTemperatureErrorEvent.UpdateVisibility(wasread);
            SupplyTemperatureErrorEvent.UpdateVisibility(wasread);
            TemperatureDifferenceErrorEvent.UpdateVisibility(wasread);
            MaximumFlowEvent.UpdateVisibility(wasread);
            MemoryDamagedEvent.UpdateVisibility(wasread);
            LowBatteryVoltageEvent.UpdateVisibility(wasread);
            DayQpOverflowEvent.UpdateVisibility(wasread);
            YearQpOverflowEvent.UpdateVisibility(wasread);
            TooLowTemperatureDifferenceEvent.UpdateVisibility(wasread);
            CrcErrorEvent.UpdateVisibility(wasread);
            FlashCrcErrorEvent.UpdateVisibility(wasread);
            CriticalBatteryVoltageEvent.UpdateVisibility(wasread);
            ProcessorTemperatureExceededEvent.UpdateVisibility(wasread);
            UartLimitExceededEvent.UpdateVisibility(wasread);
            MeasurementTrackErrorEvent.UpdateVisibility(wasread);
            CoilDamagedEvent.UpdateVisibility(wasread);
            ReverseFlowEvent.UpdateVisibility(wasread);
        }

        /// <summary>
        /// This aggregate has no frame of its own to return.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return null;
        }

        /// <summary>
        /// Left empty so accepting on the aggregate does nothing; reads start from each child's own
        /// OnAcceptCommand.
        /// </summary>
        protected override void OnAcceptCommand()
        {
        }

        /// <summary>
        /// Handles every ReadParameter response for the screen, not just one; on success it
        /// overwrites all nineteen children at once.
        /// </summary>
        private void EventService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // A thrown exception or any error code other than Ok shows a communication alert and
            // leaves every child's details and read state untouched.
            if (responseEventArgs.Exception != null || responseEventArgs.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.Ok)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String("Events_Header"), LanguageManager.String("EventsReadCommunicationError_Alert"));
                return;
            }

            // Other response types are ignored silently, with no alert.
            if (!(responseEventArgs is EventsReadEventArgs events)) return;

            // Each assignment goes through the EventDetails setter, which raises notifications so
            // that child's rows are rebuilt; a null entry from the result is stored as is.
            MinimumFlowEvent.EventDetails = events.MinimumFlowEvent;
            FlowMeterDamagedEvent.EventDetails = events.FlowMeterDamagedEvent;
            ReturnTemperatureErrorEvent.EventDetails = events.ReturnTemperatureErrorEvent;
            SupplyTemperatureErrorEvent.EventDetails = events.SupplyTemperatureErrorEvent;
            TemperatureDifferenceErrorEvent.EventDetails = events.TemperatureDifferenceErrorEvent;
            MaximumFlowEvent.EventDetails = events.MaximumFlowEvent;
            MemoryDamagedEvent.EventDetails = events.MemoryDamagedEvent;
            LowBatteryVoltageEvent.EventDetails = events.LowBatteryVoltageEvent;
            DayQpOverflowEvent.EventDetails = events.DayQpOverflowEvent;
            YearQpOverflowEvent.EventDetails = events.YearQpOverflowEvent;
            TooLowTemperatureDifferenceEvent.EventDetails = events.TooLowTemperatureDifferenceEvent;
            CrcErrorEvent.EventDetails = events.CrcErrorEvent;
            FlashCrcErrorEvent.EventDetails = events.FlashCrcErrorEvent;
            CriticalBatteryVoltageEvent.EventDetails = events.CriticalBatteryVoltageEvent;
            ProcessorTemperatureExceededEvent.EventDetails = events.ProcessorTemperatureExceededEvent;
            UartLimitExceededEvent.EventDetails = events.UartLimitExceededEvent;
            MeasurementTrackErrorEvent.EventDetails = events.MeasurementTrackErrorEvent;
            CoilDamagedEvent.EventDetails = events.CoilDamagedEvent;
            ReverseFlowEvent.EventDetails = events.ReverseFlowEvent;

            // Marked read only after all details are set, so a child shows as read with its new
            // data already in place.
            UpdateVisibility(true);
        }
    }
}
