/*
 * Code-behind for a frame edit control that sets a new DateTimeViewModel as its ViewModel and then
 * builds the XAML with InitializeComponent.
 */
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.DataTime
{
    /// <summary>
    /// Interaction logic for DataTimeControl.xaml
    /// </summary>
    public partial class DataTimeControl : FrameEditControl
    {
        public DataTimeControl()
        {
            ViewModel = new DateTimeViewModel();
            InitializeComponent();
        }
    }
}
