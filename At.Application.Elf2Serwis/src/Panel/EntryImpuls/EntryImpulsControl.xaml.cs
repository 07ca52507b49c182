using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Properties;
using System.Windows;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.EntryImpuls
{
    /// <summary>
    /// Interaction logic for EntryImpulsControl.xaml
    /// </summary>
    public partial class EntryImpulsControl : FrameEditControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntryImpulsControl"/> class.
        /// </summary>
        public EntryImpulsControl()
        {
            ViewModel = (EntryImpulsViewMoel)IoC.IoCConteiner.Resolve<ViewModels.IEntryImpulsInfoViewModel>();
            InitializeComponent();
        }
    }
}
