/*
 * Edits a heat meter's event masks: which event flags are shown on the LCD, which ones the counter
 * works with, and two flags about low temperature. It builds two lists of EventMaskElement from
 * the EventFlags values. AvailableEvents is bound to the view, while _allEventBitsCollection holds
 * every flag. A ReadParameter event fills both lists and Frame. Accept turns the selections back
 * into bit masks and sends Frame through HeatMeterManager.ReadEventMask. Cancel restores the
 * selections from Frame. _saveStarted stops device changes from rebuilding the lists between an
 * edit-mode change and the end of a save or a cancel.
 */
using System.Collections.ObjectModel;
using System.Linq;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using Telerik.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.EventMask
{
    internal class EventMaskViewModel : FrameEditViewModel<EventMaskModel>
    {
        public override bool CanEdit => PermissionManager.Current.HasPermission(Permission.EditEventMask);

        public ObservableCollection<EventMaskElement> AvailableEvents { get; private set; }

        private bool _resetAll;

        private bool _saveStarted;

        /// <summary>
        /// Holds the value last read from the device; OnAcceptCommand compares it with Frame to see
        /// whether the user changed this flag.
        /// </summary>
        private bool _energyIsCountedWhenTemperatureIsTooLow;

        /// <summary>
        /// The property has no backing field of its own: it reads and writes Frame directly and
        /// raises a change only when the value really differs.
        /// </summary>
        public bool EnergyIsCountedWhenTemperatureIsTooLow
        {
            get { return Frame.EnergyIsCountedWhenTemperatureIsTooLow; }
            set
            {
                if (value == Frame.EnergyIsCountedWhenTemperatureIsTooLow) return;
                Frame.EnergyIsCountedWhenTemperatureIsTooLow = value;
                RaisePropertyChanged(nameof(EnergyIsCountedWhenTemperatureIsTooLow));
            }
        }

        /// <summary>
        /// Holds the value last read from the device, kept for the change check in OnAcceptCommand.
        /// </summary>
        private bool _workWithEnergyMeasurementErrorWhenTemperatureIsTooLow;

        public bool WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow
        {
            get { return Frame.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow; }
            set
            {
                if (value == Frame.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow) return;
                Frame.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = value;
                RaisePropertyChanged(nameof(WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow));
            }
        }

        private EventFlags _allCounterAndConfigEventBits;
        private ObservableCollection<EventMaskElement> _allEventBitsCollection;

        public override string Name { get; } = LanguageManager.Current.GetString("MaskSettings", false);

        private bool _canCheck = true;

        private int _repeat = 2;

        public EventMaskViewModel()
        {
            AvailableEvents = new ObservableCollection<EventMaskElement>();
            _allEventBitsCollection = new ObservableCollection<EventMaskElement>();

            int id = 0;
            int all = 0;
            // Each list numbers its elements from 1 on its own.
            foreach (var flag in System.Enum.GetValues(typeof(EventFlags)))
            {
                // Flags at 0x00080000 or above, and any negative value, go only into the full
                // list, so they are never shown but still take part in the counter mask.
                if ((int)flag < 0x00080000)
                {
                    AvailableEvents.Add(new EventMaskElement(++id, flag.ToString(), (int)flag));
                }
                _allEventBitsCollection.Add(new EventMaskElement(++all, flag.ToString(), (int)flag));
            }
            // Detaching before attaching leaves this instance with exactly one subscription to
            // each event.
            HeatMeterManager.Current.ReadWriteEventMaskService.ReadParameter -= ReadWriteEventMaskService_ReadParameter;
            HeatMeterManager.Current.ReadWriteEventMaskService.ReadParameter += ReadWriteEventMaskService_ReadParameter;

            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;

            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;

            _saveStarted = false;
        }

        public override ParameterCloneable GetFrame()
        {
            return new EventMaskModel();
        }

        /// <summary>
        /// Detaches from the shared manager and service events so that a discarded instance no
        /// longer reacts to them.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.ReadWriteEventMaskService.ReadParameter -= ReadWriteEventMaskService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            base.Cleanup();
        }
        protected override void OnAcceptCommand()
        {
            // The mask is the sum of the selected codes; for example, selected codes 0x1 and 0x4
            // give 0x5. This equals a bitwise OR as long as the codes are distinct single bits.
            var lcdMask = AvailableEvents.Where(e => e.LcdSelected).Select(element => element.EventCode).Sum();
            // Copies the user's counter choices into the full list; hidden flags keep the state
            // set by the last read, so Accept does not clear them.
            foreach (var element in _allEventBitsCollection)
            {
                if (AvailableEvents.Any(e => e.EventCode == element.EventCode))
                {
                    var available = AvailableEvents.First(e => e.EventCode == element.EventCode);
                    element.CounterSelected = available.CounterSelected;
                }
            }
            var counterMask = _allEventBitsCollection.Where(e => e.CounterSelected).Select(element => element.EventCode).Sum();

            // When both masks and both temperature flags match the last read values, nothing is
            // sent.
            if (Frame.LcdErrorMask == (EventFlags)lcdMask && Frame.WorkWithErrorMask == (EventFlags)counterMask &&
                _energyIsCountedWhenTemperatureIsTooLow == Frame.EnergyIsCountedWhenTemperatureIsTooLow &&
                _workWithEnergyMeasurementErrorWhenTemperatureIsTooLow == Frame.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow)
            {
                return;
            }

            Frame.LcdErrorMask = (EventFlags)lcdMask;
            Frame.WorkWithErrorMask = (EventFlags)counterMask;
            // Completed clears _saveStarted on success and throws on an error code.
            HeatMeterManager.Current.ReadEventMask(Frame).Completed += EventMaskViewModel_Completed;
        }

        /// <summary>
        /// Restores every checkbox from Frame's masks. Raising the two property changes makes the
        /// bindings read the temperature flags from Frame again.
        /// </summary>
        protected override void OnCancelCommand()
        {
            _saveStarted = false;
            foreach (var element in AvailableEvents)
            {
                element.CheckLcdEvents(Frame.LcdErrorMask);
                element.CheckCounterAndConfigEvents(Frame.WorkWithErrorMask);
            }
            foreach (var element in _allEventBitsCollection)
            {
                element.CheckCounterAndConfigEvents(Frame.WorkWithErrorMask);
            }
            RaisePropertyChanged(nameof(EnergyIsCountedWhenTemperatureIsTooLow));
            RaisePropertyChanged(nameof(WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow));
        }

        /// <summary>
        /// Elements that cannot be edited are forced to CounterSelected = true in both lists, so
        /// they are always included in the counter mask on Accept.
        /// </summary>
        protected override void OnEditModeCommand()
        {
            base.OnEditModeCommand();
            foreach (var element in AvailableEvents)
            {
                if (element.IsEditable) continue;
                element.CounterSelected = true;
            }

            foreach (var element in _allEventBitsCollection)
            {
                if (element.IsEditable) continue;
                element.CounterSelected = true;
            }
        }

        /// <summary>
        /// Any edit-mode change, whether entering or leaving edit mode, marks a save as started and
        /// blocks rebuilding the lists in Current_DeviceChange.
        /// </summary>
        private void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool isEditMode)
        {
            _saveStarted = true;
        }

        /// <summary>
        /// Rebuilding the lists drops the current selections; they are filled again when
        /// ReadWriteEventMaskService_ReadParameter next applies the device's masks.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            if (AvailableEvents == null) return;
            if (_saveStarted) return;

            AvailableEvents.Clear();
            _allEventBitsCollection.Clear();

            int id = 0;
            int all = 0;
            foreach (var flag in System.Enum.GetValues(typeof(EventFlags)))
            {
                if ((int)flag < 0x00080000)
                {
                    AvailableEvents.Add(new EventMaskElement(++id, flag.ToString(), (int)flag));
                }
                _allEventBitsCollection.Add(new EventMaskElement(++all, flag.ToString(), (int)flag));
            }
        }

        /// <summary>
        /// On an error code the exception is thrown before _saveStarted is cleared, so list
        /// rebuilds stay blocked.
        /// </summary>
        private void EventMaskViewModel_Completed(ResponseEventArgs e)
        {
            if (e.ErrorCode != ErrorCodes.Ok)
            {
                throw new System.Exception(LanguageManager.String(e.ErrorCode));
            }
            _saveStarted = false;
        }

        void ReadWriteEventMaskService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Arguments of any other type are ignored.
            EventMaskReadEventArgs frame = responseEventArgs as EventMaskReadEventArgs;
            if (frame == null) return;
            // The fields are set before the properties so that the Accept comparison sees no
            // change until the user edits a flag.
            _energyIsCountedWhenTemperatureIsTooLow = frame.EnergyIsCountedWhenTemperatureIsTooLow;
            EnergyIsCountedWhenTemperatureIsTooLow = _energyIsCountedWhenTemperatureIsTooLow;
            _workWithEnergyMeasurementErrorWhenTemperatureIsTooLow = frame.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow;
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = _workWithEnergyMeasurementErrorWhenTemperatureIsTooLow;
            foreach (var element in AvailableEvents)
            {
                element.CheckLcdEvents(frame.LcdErrorMask);
                element.CheckCounterAndConfigEvents(frame.WorkWithErrorMask);
            }
            foreach (var element in _allEventBitsCollection)
            {
                element.CheckCounterAndConfigEvents(frame.WorkWithErrorMask);
            }
            // Frame keeps the read masks; Cancel restores the checkboxes from them and Accept
            // compares against them.
            Frame.LcdErrorMask = frame.LcdErrorMask;
            Frame.WorkWithErrorMask = frame.WorkWithErrorMask;
            _allCounterAndConfigEventBits = Frame.WorkWithErrorMask;
            // Raising a change on the collection makes the view refresh the whole list after the
            // per-element updates.
            RaisePropertyChanged(nameof(AvailableEvents));
        }
    }
}
