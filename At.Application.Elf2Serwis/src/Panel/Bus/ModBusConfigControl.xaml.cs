/*
 * Hosts the ModBus configuration editor. Its constructor assigns a new ModBusConfigViewModel and
 * then loads the XAML through InitializeComponent.
 */
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.Bus
{
    /// <summary>
    /// Логика взаимодействия для ModBusConfigControl.xaml
    /// </summary>
    public partial class ModBusConfigControl : FrameEditControl
    {
        public ModBusConfigControl()
        {
            ViewModel = new ModBusConfigViewModel();
            InitializeComponent();
        }
    }
}
