/*
 * Hosts the configuration panel. Its read button asks the heat meter manager to read the
 * configuration, and the button is disabled while a frame edit control reports edit mode.
 */
namespace At.Application.Elf2Serwis.Panel
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Controls.EditControls;

    using Manager;

    using Telerik.Windows.Data;

    public partial class ConfigurationControl : UserControl
    {
        public ConfigurationControl()
        {
            this.InitializeComponent();
            // Removing before adding keeps this instance's handler from being attached twice.
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;

            // NaN means Auto in WPF, so the content area sizes to its content.
            ContentPlace.Height = double.NaN;
            ContentPlace.Width = double.NaN;
        }

        void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool isEditMode)
        {
            this.ButtonRead.IsEnabled = !isEditMode;
        }

        #region Event handlers

        private void ButtonRead_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The second press of a double-click has ClickCount 2, so a double-click starts only
            // one read.
            if (e.ClickCount == 1)
            {
                HeatMeterManager.Current.ReadConfiguration();
            }
        }

        #endregion
    }
}
