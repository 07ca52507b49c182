/*
 * Holds an editable copy of the public files path, taken from ApplicationManager when the view
 * model is created, and writes it back when SaveCommand runs.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>Edits the public files folder; ApplicationManager keeps it only if it can be written to.</summary>
    public class FilesLocationViewModel : ViewModelBase
    {
        private string _path = ApplicationManager.Current.ApplicationPublicFilesPath;

        public FilesLocationViewModel()
        {
            SaveCommand = new RelayCommand(() =>
            {
                ApplicationManager.Current.ApplicationPublicFilesPath = Path;
                // The path is read back after saving, so the box shows the value the manager
                // actually holds rather than the typed text.
                Path = ApplicationManager.Current.ApplicationPublicFilesPath;
            });
        }

        public string SaveName { get; } = LanguageManager.Current.GetString("Save");

        /// <summary>
        /// The setter raises the change notification even when the value is unchanged.
        /// </summary>
        public string Path { get => _path; set { _path = value; RaisePropertyChanged(); } }

        public RelayCommand SaveCommand { get; }
    }
}
