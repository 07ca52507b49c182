/*
 * Code-behind for a FrameControl panel whose markup is a two-column grid of thirteen rows. Each
 * row holds a caption label and a value label; the markup binds each value label to a property of
 * the view model. The constructor is the class's only logic: it gives each new panel its own
 * InformationSegmentViewModel and only then builds the markup.
 */
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
    /// <summary>
    /// Interaction logic for InformationSegmentControl.xaml
    /// </summary>
    public partial class InformationSegmentControl : FrameControl
    {
        /// <summary>
        /// Every call creates a new view model, so two panels built here start with separate view
        /// models rather than a shared one.
        /// </summary>
        public InformationSegmentControl()
        {
            ViewModel = new InformationSegmentViewModel();
            // InitializeComponent loads the markup and creates the named labels. It runs after the
            // assignment, so ViewModel is already set while the markup is built.
            InitializeComponent();
        }

       

    }
}
