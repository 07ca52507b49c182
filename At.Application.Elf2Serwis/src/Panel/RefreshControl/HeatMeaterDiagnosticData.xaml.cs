/*
 * Code-behind for a FrameControl panel whose markup is a two-column grid of seventeen rows. Each
 * row holds a caption label and a value label, and the markup binds each value label to a property
 * of the view model. The constructor is the class's only logic: it gives each new panel its own
 * RegistersReadViewModel and only then builds the markup.
 */
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
    /// <summary>
    /// Interaction logic for HeatMeaterDiagnosticData.xaml
    /// </summary>
    public partial class HeatMeaterDiagnosticData : FrameControl
    {
        /// <summary>
        /// Every call creates a new view model, so two panels built here start with separate view
        /// models rather than a shared one.
        /// </summary>
        public HeatMeaterDiagnosticData()
        {
            ViewModel = new RegistersReadViewModel();
            // InitializeComponent loads the markup and creates the named labels. It runs after the
            // assignment, so ViewModel is already set while the markup is built.
            InitializeComponent();
        }
    }
}
