/*
 * Hosts the event thresholds editor. It creates its EventThresholdsViewModel before
 * InitializeComponent builds the XAML, whose controls bind to the four thresholds.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Panel.EventThresholds;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.Identifier
{
    public partial class EventThresholdsControl : FrameEditControl
    {
        public EventThresholdsControl()
        {
            ViewModel = new EventThresholdsViewModel();
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
