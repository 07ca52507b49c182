/*
 * Code-behind for the archive panel: it gives the frame control an ArchiveViewModel as its
 * ViewModel, then loads the XAML layout.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Manager;

namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
    /// <summary>
    /// Interaction logic for ArchiveControl.xaml
    /// </summary>
    public partial class ArchiveControl : FrameControl
    {
        public ArchiveControl()
        {
            ViewModel = new ArchiveViewModel();
            InitializeComponent();
        }
    }
}
