/*
 * Hosts the flow transducer characteristics options with its own view model as data context, and
 * greys itself out while FrameEditControl reports edit mode; the handler is attached in the
 * constructor and detached in OnDispose.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Model;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.Calibration
{
    public partial class FlowTransducerCharacteristics : SubContent
    {
        public FlowTransducerCharacteristicsViewModel ViewModel
        {
            get => (FlowTransducerCharacteristicsViewModel)DataContext;
            set => DataContext = value;
        }
        public override string Title { get; } = Languages.LanguageManager.Current.GetString("Label_FlowTransducerCharacteristicsOptions", false);

        public FlowTransducerCharacteristics()
        {
            // Set before InitializeComponent so XAML bindings resolve against this view model.
            ViewModel = new FlowTransducerCharacteristicsViewModel();
            this.InitializeComponent();
            // Removing first keeps the handler from being subscribed twice.
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        protected override void OnDispose()
        {
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameeditcontrol, bool iseditmode)
        {
            // Entering edit mode (true) disables the panel; leaving it re-enables it.
            IsEnabled = !iseditmode;
        }

    }
}
