/*
 * Exposes the shared read-time format as two flags that exclude each other, suited to a pair of
 * radio buttons.
 */
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager;
using GalaSoft.MvvmLight;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>Switches the device times shown by DateTimeDisplayManager between UTC and local time.</summary>
    public class SideReadTimeDisplayControlViewModel : ViewModelBase
    {
        public bool IsUtc
        {
            get => DateTimeDisplayManager.Current.SelectedReadTimeFormat == ReadTimeFormat.UTC;
            // Setting false is ignored, so unchecking one radio button never changes the format;
            // only checking one does.
            set { if (value) SetFormat(ReadTimeFormat.UTC); }
        }

        public bool IsLocal
        {
            get => DateTimeDisplayManager.Current.SelectedReadTimeFormat == ReadTimeFormat.Local;
            set { if (value) SetFormat(ReadTimeFormat.Local); }
        }

        private void SetFormat(ReadTimeFormat format)
        {
            DateTimeDisplayManager.Current.SelectedReadTimeFormat = format;
            // Both flags are raised because each getter reads the manager's value, and switching
            // to one format flips the other flag.
            RaisePropertyChanged(nameof(IsUtc));
            RaisePropertyChanged(nameof(IsLocal));
        }
    }
}
