/*
 * Hosts the operating-mode side panel, with a new SettingsOperatingModeViewModel as its data
 * context and a localised title.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Model;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>Side panel of the operating mode (legalization, calibration).</summary>
    public partial class SettingsOperatingMode : SubContent
    {
        public SettingsOperatingMode()
        {
            InitializeComponent();
            DataContext = new SettingsOperatingModeViewModel();
        }

        public override string Title => LanguageManager.Current.GetString("SettingsOperatingMode");

        protected override void OnDispose()
        {
        }
    }
}
