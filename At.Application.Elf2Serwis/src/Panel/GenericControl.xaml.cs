using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel
{
    /// <summary>The shared container whose content the menu commands swap between the panels.</summary>
    public partial class GenericControl : UserControl
    {
        public GenericControl()
        {
            InitializeComponent();
        }
    }
}
