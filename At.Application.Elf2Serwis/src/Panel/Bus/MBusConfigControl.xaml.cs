/*
 * Code-behind for the M-Bus settings view. It sets its view model before InitializeComponent
 * builds the controls, then clears the selection of the RcbArchiveType box.
 */
using System.Windows.Controls;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Panel.Bus
{
    /// <summary>
    ///     Interaction logic for MBusConfigControl.xaml
    /// </summary>
    public partial class MBusConfigControl
    {
        public MBusConfigControl()
        {
            ViewModel = new MBusConfigViewModel();
            InitializeComponent();
            RcbArchiveType.SelectedItem = null;
        }
    }
}
