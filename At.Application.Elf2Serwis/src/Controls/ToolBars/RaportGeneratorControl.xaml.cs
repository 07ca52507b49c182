/*
 * Hosts the reports panel: the constructor sets a new RaportGeneratorViewModel as DataContext and
 * subscribes to the static FrameEditControl.IsEditModeChange event. Whenever any frame editor
 * enters or leaves edit mode, the panel is disabled or re-enabled. OnDispose removes that
 * subscription again.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels;
using At.Application.Model;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>
    /// Interaction logic for RaportGeneratorControl.xaml
    /// </summary>
    public partial class RaportGeneratorControl : SubContent
    {
        public RaportGeneratorViewModel ViewModel
        {
            get { return (RaportGeneratorViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public override string Title { get; } = LanguageManager.Current.GetString("Label_Raports");

        public RaportGeneratorControl()
        {
            InitializeComponent();
            this.ViewModel = new RaportGeneratorViewModel();
            // Removing the handler before adding it leaves at most one subscription of this
            // instance's handler on the static event.
            FrameEditControl.IsEditModeChange -= this.FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += this.FrameEditControl_IsEditModeChange;
        }

        protected override void OnDispose()
        {
            // A static event keeps a reference to every subscribed handler, so without this line
            // the event would keep a disposed control reachable and keep toggling it.
            FrameEditControl.IsEditModeChange -= this.FrameEditControl_IsEditModeChange;
        }

        void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool iseEditMode)
        {
            // The panel is enabled as the inverse of the flag: true (editing) disables it, false
            // re-enables it.
            this.IsEnabled = !iseEditMode;
        }
    }
}
