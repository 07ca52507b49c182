/*
 * Hosts the archive settings markup and gives it an ArchivesConfigViewModel, assigned before
 * InitializeComponent creates the bound controls.
 */
using System.Windows;
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.ArchivesConfig
{
    /// <summary>
    /// Interaction logic for ArchivesConfigControl.xaml
    /// </summary>
    public partial class ArchivesConfigControl : FrameEditControl
    {
        public ArchivesConfigControl()
        {
            this.ViewModel = new ArchivesConfigViewModel();
            InitializeComponent();
        }
    }
}
