/*
 * Side panel for the read-time display: it sets a new SideReadTimeDisplayControlViewModel as its
 * DataContext and takes its title from the language resources.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Model;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>
    /// Interaction logic for SideReadTimeDisplayControl.xaml
    /// </summary>
    public partial class SideReadTimeDisplayControl : SubContent
    {
        public SideReadTimeDisplayControl()
        {
            InitializeComponent();
            this.DataContext = new SideReadTimeDisplayControlViewModel();
        }

        public override string Title => LanguageManager.Current.GetString("ReadTimeDisplay_Header");

        /// <summary>
        /// The body is empty, so disposing this panel releases nothing here.
        /// </summary>
        protected override void OnDispose()
        {
        }
    }
}
