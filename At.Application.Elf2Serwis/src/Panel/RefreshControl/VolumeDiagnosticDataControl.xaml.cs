/*
 * Creates the view model for a panel showing volume diagnostic labels and two coil grids.
 */
namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
    public partial class VolumeDiagnosticDataControl
    {
        public VolumeDiagnosticDataControl() {
            ViewModel = new VolumeDiagnosticDataViewModel();

            InitializeComponent();
        }
    }
}
