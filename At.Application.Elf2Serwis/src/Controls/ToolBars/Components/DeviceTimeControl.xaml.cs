/*
 * Shows the device time by using the shared DateTimeDisplayManager.Current instance as its data
 * context, so all instances of this control show the same object.
 */
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Controls.ToolBars.Components
{
    /// <summary>
    /// Interaction logic for DeviceTimeControl.xaml
    /// </summary>
    public partial class DeviceTimeControl : UserControl
    {
        public DeviceTimeControl()
        {
            InitializeComponent();
            this.DataContext = DateTimeDisplayManager.Current;
        }
    }
}
