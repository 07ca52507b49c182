/*
 * Edit view model for the operating-mode frame, exposing four boolean flags that read and write
 * straight through to Frame. Only the two mode setters refresh AcceptCommand's can-execute,
 * because accepting is allowed only while at least one mode is set. Cancel re-raises notifications
 * so the bindings re-read Frame. Accept hands Frame to HeatMeterManager on a separate thread.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using System.Threading;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public class SettingsOperatingModeViewModel : FrameEditViewModel<OperatingModeModel>
    {
        public override string Name
        {
            get
            {
                return LanguageManager.Current.GetString("SettingsOperatingMode");
            }
        }

        public bool LegalizationMode
        {
            get { return Frame.LegalizationMode; }
            set
            {
                // Returning when the value is unchanged avoids redundant change notifications and
                // command refreshes.
                if (value == Frame.LegalizationMode)
                    return;
                Frame.LegalizationMode = value;
                RaisePropertyChanged("LegalizationMode");
                // The null-conditional call skips the refresh while AcceptCommand has not been
                // created yet.
                AcceptCommand?.RaiseCanExecuteChanged();
            }
        }

        public bool LegalizationState
        {
            get { return Frame.LegalizationState; }
            set
            {
                if (value == Frame.LegalizationState)
                    return;
                Frame.LegalizationState = value;
                // The state flags take no part in OnCanAcceptCommand, so no command refresh is
                // needed here.
                RaisePropertyChanged("LegalizationState");
            }
        }

        public bool CalibrationMode
        {
            get { return Frame.CalibrationMode; }
            set
            {
                if (value == Frame.CalibrationMode)
                    return;
                Frame.CalibrationMode = value;
                RaisePropertyChanged("CalibrationMode");
                AcceptCommand?.RaiseCanExecuteChanged();
            }
        }

        public bool CalibrationState
        {
            get { return Frame.CalibrationState; }
            set
            {
                if (value == Frame.CalibrationState)
                    return;
                Frame.CalibrationState = value;
                RaisePropertyChanged("CalibrationState");
            }
        }

        /// <summary>
        /// Supplies a new default OperatingModeModel rather than a copy of any existing frame.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new OperatingModeModel();
        }

        protected override bool OnCanAcceptCommand()
        {
            // Example: with LegalizationMode false and CalibrationMode true, this returns true.
            // With both false, accept is unavailable.
            return LegalizationMode || CalibrationMode;
        }

        protected override void OnCancelCommand()
        {
            // Raising all four names makes every bound control re-read whatever Frame holds after
            // the cancel.
            RaisePropertyChanged(nameof(LegalizationMode));
            RaisePropertyChanged(nameof(LegalizationState));
            RaisePropertyChanged(nameof(CalibrationMode));
            RaisePropertyChanged(nameof(CalibrationState));
        }

        protected override void OnAcceptCommand()
        {
            // The write runs on a new thread so the calling thread is not blocked. Nothing waits
            // for it, and no result is reported back here.
            new Thread(() =>
            {
                HeatMeterManager.Current.WriteOperatingMode(Frame);
            }).Start();
        }
    }
}
