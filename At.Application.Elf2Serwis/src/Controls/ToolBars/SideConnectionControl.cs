/*
 * Hosts the transmission options panel. The control builds a SideConnectionViewModel around
 * CommunicationManager.Current and sets it as DataContext. It disables itself while a frame editor
 * is in edit mode, and on dispose it detaches that handler and calls the view model's Cleanup.
 */
using System.Windows;
using System.Windows.Controls;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using At.Application.Model;
using AT.Protocols.Pt012018;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public partial class SideConnectionControl : SubContent
    {
        public override string Title { get; } = LanguageManager.Current.GetString("Label_TransmisionOptions");

        public SideConnectionViewModel ViewModel
        {
            get { return (SideConnectionViewModel) DataContext; }
            private set { DataContext = value; }
        }

        public SideConnectionControl()
        {
            // Here the markup is loaded before the DataContext is set, so its bindings resolve
            // once the view model is assigned below.
            InitializeComponent();
            ViewModel = new SideConnectionViewModel(CommunicationManager.Current);

            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        protected override void OnDispose()
        {
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            // ViewModel is null when DataContext has been cleared, which is why Cleanup is called
            // with the null-conditional operator.
            ViewModel?.Cleanup();
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool isEditMode)
        {
            IsEnabled = !isEditMode;
        }
    }


}
