using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.Archives
{
    /// <summary>The Archives menu panel: record counts and the selected records of one archive type.</summary>
    public partial class ArchivePanel : UserControl
    {
        public ArchivePanel()
        {
            InitializeComponent();
            DataContext = new ArchivePanelViewModel();
        }
    }
}
