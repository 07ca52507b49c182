/*
 * Hosts the tool bar, whose view model wraps CommunicationManager.Current.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Manager;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>
    /// Logika interakcji dla klasy ToolBarControl.xaml
    /// </summary>
    public partial class ToolBarControl : UserControl
    {
        public ToolBarViewModel ViewModel
        {
            get
            {
                return this.DataContext as ToolBarViewModel;
            }
            private set
            {
                this.DataContext = value;
            }
        }

        public ToolBarControl()
        {
            InitializeComponent();
            ViewModel = new ToolBarViewModel(CommunicationManager.Current);

            // This is the static event shared by all frame edit controls, so edit mode turned on
            // anywhere, including by the control that raised it, disables this whole bar, and
            // turning it off enables the bar again.
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameeditcontrol, bool iseditmode)
        {
            this.IsEnabled = !iseditmode;
        }
    }
}
