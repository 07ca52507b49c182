/*
 * Code-behind for the critical-thresholds panel; it assigns a new CriticalThresholdsViewModel,
 * whose properties the XAML grid binds, before InitializeComponent.
 */
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.CriticalThresholds
{
    /// <summary>
    /// Interaction logic for CriticalThresholdsControl.xaml
    /// </summary>
    public partial class CriticalThresholdsControl
    {
        public CriticalThresholdsControl()
        {
            ViewModel = new CriticalThresholdsViewModel();
            InitializeComponent();
        }
    }
}
