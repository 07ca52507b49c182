using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.BatteryType
{
    /// <summary>The battery-type frame of the configuration panel (batteries from Files\Batteries.xml).</summary>
    public partial class BatteryTypeControl : FrameEditControl
    {
        public BatteryTypeControl()
        {
            ViewModel = new BatteryTypeViewModel();
            InitializeComponent();
        }
    }
}
