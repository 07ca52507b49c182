/*
 * Edits four meter event thresholds held in a frame model: the temperature difference and duration
 * for a damaged flow meter, the UART byte-count threshold and the reverse-volume threshold. Values
 * read by the event thresholds service are pushed into the frame through the property setters. The
 * XAML binds to these properties and validates through the frame's IDataErrorInfo. Accepting
 * checks that the frame is valid, reads the device state, and only after that response writes the
 * frame. Cleanup must run to detach from the shared manager's events.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using System.ComponentModel;

namespace At.Application.Elf2Serwis.Panel.EventThresholds
{
    public class EventThresholdsViewModel
         : FrameEditViewModel<EventThresholdsModel>, IDataErrorInfo
    {
        /// <summary>
        /// Odczytany próg ilości bajtów do zdarzenia Zbyt duża ilość danych w interfejsie UART
        /// </summary>
        private uint? readedByteCountThreshold = null;

        #region Konstruktory i destruktory

        /// <summary>
        /// Each handler is removed before it is added, so it is subscribed at most once. Both
        /// subscriptions stay until Cleanup.
        /// </summary>
        public EventThresholdsViewModel()
        {
            HeatMeterManager.Current.EventThresholdsService.ReadParameter -= EventThresholdsService_ReadParameter;
            HeatMeterManager.Current.EventThresholdsService.ReadParameter += EventThresholdsService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
        }

        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            // Assigning null never clears a frame value, because the setters store only non-null
            // values. Each assignment that differs still raises a notification, so the bound
            // controls re-read what the frame holds.
            FlowMeterDamagedTemperatureDifferenceThreshold = null;
            FlowMeterDamagedDuration = null;
            ByteCountThreshold = null;
            ReverseVolumeThreshold = null;
        }

        public override void Cleanup()
        {
            // Without these lines, HeatMeterManager.Current keeps a reference to this instance and
            // keeps calling its handlers.
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.EventThresholdsService.ReadParameter -= EventThresholdsService_ReadParameter;
            base.Cleanup();
        }

        #endregion

        #region Właściwości

        public override string Name { get; } = LanguageManager.Current.GetString("Control_EventThresholds_Header", false);

        private void EventThresholdsService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Responses of any other type are ignored. The byte-count threshold is also copied to
            // readedByteCountThreshold, the value restored when the state check fails.
            if (responseEventArgs is EventThresholdsReadEventArgs eventThresholdsReadEventArgs)
            {
                FlowMeterDamagedTemperatureDifferenceThreshold = eventThresholdsReadEventArgs.FlowMeterDamagedTemperatureDifferenceThreshold;
                FlowMeterDamagedDuration = eventThresholdsReadEventArgs.FlowMeterDamagedDuration;
                ByteCountThreshold = eventThresholdsReadEventArgs.ByteCountThreshold;
                readedByteCountThreshold = eventThresholdsReadEventArgs.ByteCountThreshold;
                ReverseVolumeThreshold = eventThresholdsReadEventArgs.ReverseVolumeThreshold;
            }
        }

        public byte? FlowMeterDamagedTemperatureDifferenceThreshold
        {
            get => Frame.FlowMeterDamagedTemperatureDifferenceThreshold;
            set
            {
                // Equal values return without a notification. A null that differs is not stored,
                // but the notification still fires, so a cleared control shows the frame value
                // again. The three setters below follow the same rule.
                if (value == Frame.FlowMeterDamagedTemperatureDifferenceThreshold)
                {
                    return;
                }
                else if (value != null)
                {
                    Frame.FlowMeterDamagedTemperatureDifferenceThreshold = value;
                }

                RaisePropertyChanged("FlowMeterDamagedTemperatureDifferenceThreshold");
            }
        }

        public byte? FlowMeterDamagedDuration
        {
            get => Frame.FlowMeterDamagedDuration;
            set
            {
                if (value == Frame.FlowMeterDamagedDuration)
                {
                    return;
                }
                else if (value != null)
                {
                    Frame.FlowMeterDamagedDuration = value;
                }

                RaisePropertyChanged("FlowMeterDamagedDuration");
            }
        }

        public uint? ByteCountThreshold
        {
            get => Frame.ByteCountThreshold;
            set
            {
                if (value == Frame.ByteCountThreshold)
                {
                    return;
                }
                else if (value != null)
                {
                    Frame.ByteCountThreshold = value;
                }

                RaisePropertyChanged("ByteCountThreshold");
            }
        }

        public ushort? ReverseVolumeThreshold
        {
            get => Frame.ReverseVolumeThreshold;
            set
            {
                if (value == Frame.ReverseVolumeThreshold)
                {
                    return;
                }
                else if (value != null)
                {
                    Frame.ReverseVolumeThreshold = value;
                }

                RaisePropertyChanged("ReverseVolumeThreshold");
            }
        }

        #endregion

        #region Metody

        public override ParameterCloneable GetFrame()
        {
            // Returns a new EventThresholdsModel on every call.
            return new EventThresholdsModel();
        }
        #endregion

        protected override void OnAcceptCommand()
        {
            // An invalid frame stops here, before any state read or write.
            if (!Frame.IsValid)
            {
                return;
            }

            // The handler is attached before ReadDevice so that the state response cannot be
            // missed.
            HeatMeterManager.Current.ReadStateService.ReadParameter -= ReadStateService_ReadParameter;
            HeatMeterManager.Current.ReadStateService.ReadParameter += ReadStateService_ReadParameter;
            HeatMeterManager.Current.ReadStateService.ReadDevice();
        }

        private void ReadStateService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Detaching first makes this a one-shot handler, even when the response has another
            // type and the method returns early.
            HeatMeterManager.Current.ReadStateService.ReadParameter -= ReadStateService_ReadParameter;
            if (!(responseEventArgs is StateReadEventArgs stateResponseEventArgs))
            {
                return;
            }

            // With NoStates the user is warned and the byte-count threshold is restored. For
            // example, if 512 was read and 1000 typed, the frame holds 512 again. If nothing was
            // read yet, the null leaves 1000 in place. The write below runs for every
            // StateReadEventArgs.
            if (stateResponseEventArgs.State == AT.Protocols.Pt012018.Enums.States.NoStates)
            {
                DialogManager.Current.OnShowAlert(
                   LanguageManager.String("JumperUartError"),
                   LanguageManager.String("Warning"));
                ByteCountThreshold = readedByteCountThreshold;
            };

            // Writes the whole frame and waits for the result of that write.
            HeatMeterManager.Current.SetEventThresholdsModel(Frame).Completed +=
                EventThresholdsViewModel_Completed;
        }

        protected override void OnCancelCommand()
        {
            // Notifies all four thresholds so the bound controls re-read the current frame values.
            RaisePropertyChanged("FlowMeterDamagedTemperatureDifferenceThreshold");
            RaisePropertyChanged("FlowMeterDamagedDuration");
            RaisePropertyChanged("ByteCountThreshold");
            RaisePropertyChanged("ReverseVolumeThreshold");
        }

        private void EventThresholdsViewModel_Completed(ResponseEventArgs e)
        {
            // Any code other than NoError becomes an exception whose message is the localized text
            // for that code.
            if (e.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
            {
                throw new System.Exception(
                 LanguageManager.String(e.ErrorCode));
            }
        }

        #region Implementacja IDataErrorInfo


        /// <summary>
        /// Both members forward to the frame, so the ValidatesOnDataErrors bindings in the XAML
        /// show the model's own validation messages.
        /// </summary>
        public string Error => ((IDataErrorInfo)Frame).Error;

        public string this[string columnName] => ((IDataErrorInfo)Frame)[columnName];

        #endregion
    }
}
