/*
 * Code-behind for the Modbus settings view. It sets a new ModBusConfigViewModel as its view model
 * before InitializeComponent builds the controls.
 */
using System.Windows.Controls;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Panel.Bus
{
    /// <summary>
    ///     Interaction logic for ModBusConfigControl.xaml
    /// </summary>
    public partial class ModBusConfigControl
    {
        public ModBusConfigControl()
        {
            ViewModel = new ModBusConfigViewModel();
            InitializeComponent();
        }
    }
}
