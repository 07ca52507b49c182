using At.Application.Elf2Serwis.Languages;
using At.Application.Model;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>Side panel of the folder of the public files (reports, logs): ApplicationManager.ApplicationPublicFilesPath.</summary>
    public partial class FilesLocationControl : SubContent
    {
        public FilesLocationControl()
        {
            InitializeComponent();
            DataContext = new FilesLocationViewModel();
        }

        public override string Title => LanguageManager.Current.GetString("FilesLocation_Header");

        protected override void OnDispose()
        {
        }
    }
}
