/*
 * Hosts the temperature calibration panel: it creates its own view model as the data context and
 * turns itself off while any frame editor reports that it is in edit mode.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Model;

namespace At.Application.Elf2Serwis.Panel.Calibration
{
    /// <summary>
    /// TemperatureCalibrationControl.xaml
    /// </summary>
    public partial class TemperatureCalibrationControl : SubContent
    {
        public TemperatureCalibrationViewModel ViewModel
        {
            get { return (TemperatureCalibrationViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Resolved once when the control is built, so a language change afterwards does not update
        /// this title.
        /// </summary>
        public override string Title { get; } = LanguageManager.Current.GetString("Label_TemperatureCalibrationOptions", false);

        public TemperatureCalibrationControl()
        {
            InitializeComponent();
            ViewModel = new TemperatureCalibrationViewModel();

            // Removing before adding keeps the handler attached only once.
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        protected override void OnDispose()
        {
            // Detaching here means the event no longer holds a reference to this control after
            // disposal.
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameeditcontrol, bool iseditmode)
        {
            // Editing elsewhere disables this panel, and leaving edit mode enables it again.
            IsEnabled = !iseditmode;
        }
    }
}
