/*
 * Code-behind for the date-time panel; it assigns a new DateTimeViewModel before
 * InitializeComponent loads the markup.
 */
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.DataTime
{
    /// <summary>
    /// Interaction logic for DataTimeControl.xaml
    /// </summary>
    public partial class DateTimeControl
    {
        public DateTimeControl()
        {
            ViewModel = new DateTimeViewModel();
            InitializeComponent();
        }
    }
}
