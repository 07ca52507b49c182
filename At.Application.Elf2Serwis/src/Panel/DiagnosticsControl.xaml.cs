/*
 * Hosts the diagnostics panel. Its read button starts a diagnostics read through the heat meter
 * manager, and the button is disabled while a frame edit control is in edit mode.
 */
namespace At.Application.Elf2Serwis.Panel
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Controls.EditControls;

    using Manager;

    public partial class DiagnosticsControl : UserControl
    {
        public DiagnosticsControl()
        {
            this.InitializeComponent();

            // Removing first keeps this handler from being subscribed twice.
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool isEditMode)
        {
            this.ButtonRead.IsEnabled = !isEditMode;
        }

        #region Event handlers

        private void ButtonRead_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the first press of a double-click triggers a read.
            if (e.ClickCount == 1)
            {
                HeatMeterManager.Current.ReadDiagnostics();
            }
        }

        #endregion
    }
}
