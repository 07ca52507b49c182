/*
 * Shows the firmware version and serial number. Each instance creates its own FirmwareSnViewModel
 * and sets it as the DataContext before InitializeComponent, so the XAML bindings find it when
 * they load.
 */
using System.Windows.Controls;


namespace At.Application.Elf2Serwis.Controls.ToolBars.Components
{
    /// <summary>
    /// Interaction logic for FirmwareSnControl.xaml
    /// </summary>
    public partial class FirmwareSnControl : UserControl
    {
        public FirmwareSnViewModel ViewModel
        {
            get
            {
                return this.DataContext as FirmwareSnViewModel;
            }
            private set
            {
                this.DataContext = value;
            }
        }
        public FirmwareSnControl()
        {
            ViewModel = new FirmwareSnViewModel();
            InitializeComponent();
        }
    }
}
