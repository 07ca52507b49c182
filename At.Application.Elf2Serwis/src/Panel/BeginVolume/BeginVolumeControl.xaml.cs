using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.BeginVolume
{
    /// <summary>
    /// Interaction logic for BeginVolumeControl.xaml
    /// </summary>
    public partial class BeginVolumeControl : FrameEditControl
    {
        /// <summary>
        ///     Default Constructor
        /// </summary>
        public BeginVolumeControl()
        {
            ViewModel = new BeginVolumeViewModel();
            InitializeComponent();
        }
    }
}
